using System;

namespace GridEditor
{
    /// <summary>
    /// An item: what it is worth and how many a shop stocks.
    /// </summary>
    [Serializable]
    public class FTK_itembase : GEDataBase
    {
        public enum ID
        {
            None = -1,
            conPrismaticFish = 0,
            pipeUpgrade = 1,
            townTeleport = 2,
            boatSmall = 20,
            boatLarge = 21,
        }

        public int _goldValue;
        public int _shopStock;
        public bool m_IsBoat;
    }
}
