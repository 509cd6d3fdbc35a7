/*
 * Looks up stone heroes by enum. Unknown names and missing keys throw ArgumentException, and
 * neither GetEntry nor GetDB catches it.
 */
namespace GridEditor
{
    public class FTK_stoneHeroDB : GEDataArray<FTK_stoneHero>
    {
        public override int GetIntFromID(string _id)
        {
            return (int)System.Enum.Parse(typeof(FTK_stoneHero.ID), _id, true);
        }

        public FTK_stoneHero GetEntry(FTK_stoneHero.ID _id)
        {
            return GetEntryByInt((int)_id);
        }

        public static FTK_stoneHeroDB GetDB()
        {
            return TableManager.Instance.Get<FTK_stoneHeroDB>();
        }
    }
}
