/*
 * Looks up board utilities by enum through the table TableManager holds, and an unknown name or a
 * missing key throws ArgumentException to the caller.
 */
namespace GridEditor
{
    public class FTK_utilityDB : GEDataArray<FTK_utility>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_utility.ID), _id, true);
        }

        public FTK_utility GetEntry(FTK_utility.ID _id)
        {
            return GetEntryByInt((int)_id);
        }

        public static FTK_utilityDB GetDB()
        {
            return TableManager.Instance.Get<FTK_utilityDB>();
        }
    }
}
