using System;
using UnityEngine;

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

        public enum ObjectType
        {
            item,
            weapon,
        }

        public int _goldValue;
        public int _shopStock;
        public bool m_IsBoat;
        public ObjectType m_ObjectType;
        public GameObject m_Prefab;

        public static FTK_itembase GetItemBase(ID _id)
        {
            return FTK_itemsDB.GetDB().GetEntry(_id);
        }
    }
}
