/*
 * Keys weapon rows by FTK_itembase.ID instead of an enum of its own, and unknown names throw while
 * the index is built.
 */
namespace GridEditor
{
    /// <summary>
    /// Lookup table of weapons, keyed by FTK_itembase.ID.
    /// </summary>
    public class FTK_weaponStats2DB : GEDataArray<FTK_weaponStats2>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_itembase.ID), _id, true);
        }

        public bool IsContain(FTK_itembase.ID _enumID)
        {
            // IsContain lets a caller test for a key first, because GetEntry and Get throw
            // ArgumentException when the weapon table lacks it.
            return IsContainInt((int)_enumID);
        }

        public FTK_weaponStats2 GetEntry(FTK_itembase.ID _enumID)
        {
            return GetEntryByInt((int)_enumID);
        }

        public static FTK_weaponStats2 Get(FTK_itembase.ID _enumID)
        {
            return GetDB().GetEntry(_enumID);
        }

        public static FTK_weaponStats2DB GetDB()
        {
            return TableManager.Instance.Get<FTK_weaponStats2DB>();
        }
    }
}
