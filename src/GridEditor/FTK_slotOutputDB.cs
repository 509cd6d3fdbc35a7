/*
 * Looks up slot outputs by enum through the table TableManager holds, and both unknown names and
 * missing keys throw ArgumentException to the caller.
 */
namespace GridEditor
{
    public class FTK_slotOutputDB : GEDataArray<FTK_slotOutput>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_slotOutput.ID), _id, true);
        }

        public static FTK_slotOutput Get(FTK_slotOutput.ID _id)
        {
            return TableManager.Instance.Get<FTK_slotOutputDB>().GetEntryByInt((int)_id);
        }
    }
}
