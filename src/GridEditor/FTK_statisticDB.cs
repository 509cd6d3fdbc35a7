/*
 * Keys statistics through FTK_statistic.GetEnum, so an unknown id is logged and filed under -1
 * rather than throwing.
 */
namespace GridEditor
{
    public class FTK_statisticDB : GEDataArray<FTK_statistic>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)FTK_statistic.GetEnum(_id);
        }

        public static FTK_statistic Get(FTK_statistic.ID _id)
        {
            return TableManager.Instance.Get<FTK_statisticDB>().GetEntryByInt((int)_id);
        }
    }
}
