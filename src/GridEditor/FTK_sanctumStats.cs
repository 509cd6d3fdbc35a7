/*
 * Holds a sanctum row: its normal and grand art assets, its two colours, its sound event, and its
 * statistic, which is None by default.
 */
namespace GridEditor
{
    public class FTK_sanctumStats : GEDataBase
    {
        public enum ID
        {
            None = -1,
            ForestSanctum = 0,
        }

        public UnityEngine.GameObject m_ArtAsset;
        public UnityEngine.GameObject m_ArtAssetGrand;
        public UnityEngine.Color m_SanctumColor;
        public UnityEngine.Color m_SanctumLightColor;
        public AkEventID m_SoundID;
        public FTK_statistic.ID m_Stat = FTK_statistic.ID.None;
    }
}
