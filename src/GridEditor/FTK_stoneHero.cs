namespace GridEditor
{
    public class FTK_stoneHero : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }

        public UnityEngine.GameObject m_ArtAsset;
    }
}
