using System;

namespace GridEditor
{
    /// <summary>
    /// A utility on the board (port, night market, kraken ward, stone table, lighthouse, ...): its art, its sound and
    /// the land it shows as.
    /// </summary>
    [Serializable]
    public class FTK_utility : GEDataBase
    {
        public enum ID
        {
            None = -1,
            Port = 0,
            NightMarket = 1,
            NightBoat = 2,
            KrakenWard = 3,
            StoneTable = 4,
            Lighthouse = 5,
            USS_Atlas = 6,
        }

        public UnityEngine.GameObject m_ArtAsset;
        public AkEventID m_SoundID;
        public HexLand.Type m_AppearAs;
    }
}
