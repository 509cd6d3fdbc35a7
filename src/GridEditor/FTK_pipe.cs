/*
 * Declares a pipe row, whose only data is the item id it refers to.
 */
namespace GridEditor
{
    public class FTK_pipe : GEDataBase
    {
        public enum ID
        {
            None = -1,
            pipe1 = 0,
            pipe2 = 1,
            pipe3 = 2,
        }

        public FTK_itembase.ID m_PipeItem = FTK_itembase.ID.None;
    }
}
