namespace GridEditor
{
    public class FTK_pipe : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }

        public FTK_itembase.ID m_PipeItem = FTK_itembase.ID.None;
    }
}
