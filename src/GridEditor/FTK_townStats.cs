using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// A town: whether it is its realm's capital and the shops its market is made of.
    /// </summary>
    [Serializable]
    public class FTK_townStats : GEDataBase
    {
        public enum ID
        {
            None = -1,
            PlainsTown = 0,
            ForestTown = 1,
            CoastTown = 2,
        }

        public bool m_RealmCapital;
        public TownManager.ShopType[] m_Shops = new TownManager.ShopType[0];
        public int[] m_ItemsPerShop = new int[0];
        public GameObject m_RenderAsset;
    }
}
