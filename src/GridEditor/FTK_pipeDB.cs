namespace GridEditor
{
    public class FTK_pipeDB : GEDataArray<FTK_pipe>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_pipe.ID), _id, true);
        }

        public static FTK_pipeDB GetDB()
        {
            return TableManager.Instance.Get<FTK_pipeDB>();
        }

        public static FTK_pipe Get(FTK_pipe.ID _id)
        {
            return GetDB().GetEntryByInt((int)_id);
        }

        /// <summary>
        /// The pipe after the character's in the table (the first while it has none); None past the last.
        /// </summary>
        public FTK_pipe.ID GetNextPipe(CharacterOverworld _cow)
        {
            int next = System.Array.FindIndex(m_Array, _p => GetIntFromID(_p.m_ID) == (int)_cow.m_CharacterStats.m_Pipe) + 1;
            return next < m_Array.Length ? (FTK_pipe.ID)GetIntFromID(m_Array[next].m_ID) : FTK_pipe.ID.None;
        }
    }
}
