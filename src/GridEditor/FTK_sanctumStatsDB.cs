/*
 * Looks up sanctum rows by enum with no error handling. An unknown row id makes Enum.Parse throw
 * while the index is built, and a missing key makes GetEntryByInt throw, both as ArgumentException
 * to the caller.
 */
namespace GridEditor
{
    public class FTK_sanctumStatsDB : GEDataArray<FTK_sanctumStats>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_sanctumStats.ID), _id, true);
        }

        public FTK_sanctumStats GetEntry(FTK_sanctumStats.ID _id)
        {
            return GetEntryByInt((int)_id);
        }

        public static FTK_sanctumStatsDB GetDB()
        {
            return TableManager.Instance.Get<FTK_sanctumStatsDB>();
        }

        public static FTK_sanctumStats Get(FTK_sanctumStats.ID _id)
        {
            return GetDB().GetEntry(_id);
        }
    }
}
