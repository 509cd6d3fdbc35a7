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

        public FTK_pipe.ID GetNextPipe(CharacterOverworld _cow)
        {
            throw new System.NotImplementedException();
        }
    }
}
