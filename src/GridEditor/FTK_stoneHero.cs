/*
 * Holds a stone hero row with its art asset.
 */
namespace GridEditor
{
    public class FTK_stoneHero : GEDataBase
    {
        public enum ID
        {
            None = -1,
            PlainsStoneHero = 0,
        }

        public UnityEngine.GameObject m_ArtAsset;
    }
}
