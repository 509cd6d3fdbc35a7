/*
 * An item entry holds its price, shop stock, kind, rarity, and the heal, focus and cure effects of
 * using it. Static helpers resolve an ID to its entry by checking the weapon table before the item
 * table, and tell whether an ID is a pipe's item.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// An item: its kind, what it is worth, how many a shop stocks, and what using it does.
    /// </summary>
    [Serializable]
    public class FTK_itembase : GEDataBase
    {
        /// <summary>
        /// The values are not contiguous: they jump from 12 to 20, so the boat IDs are 20 and 21.
        /// </summary>
        public enum ID
        {
            None = -1,
            conPrismaticFish = 0,
            pipeUpgrade = 1,
            townTeleport = 2,
            herbRed = 3,
            herbBlue = 4,
            armorLeather = 5,
            helmetLeather = 6,
            bladeSword = 7,
            bladeAxe = 8,
            questRelic = 9,
            pipe1 = 10,
            pipe2 = 11,
            pipe3 = 12,
            boatSmall = 20,
            boatLarge = 21,
        }

        public enum ObjectType
        {
            none,
            upgrade,
            herb,
            scroll,
            orb,
            tool,
            candy,
            resource,
            trinket,
            necklace,
            weapon,
            shield,
            helmet,
            armor,
            boots,
            story,
        }

        public int _goldValue;
        public int _shopStock;
        public ObjectType m_ObjectType;
        public bool m_Useable;
        public bool m_Equippable;
        public FTK_itemRarityLevel.ID m_ItemRarity = FTK_itemRarityLevel.ID.common;
        public int _heal;
        public int _focus;
        public bool _cure;

        /// <summary>
        /// The weapon table is checked first, so an ID present in both tables resolves to its
        /// weapon entry.
        /// </summary>
        public static FTK_itembase GetItemBase(ID _id)
        {
            if (FTK_weaponStats2DB.GetDB().IsContain(_id))
            {
                return FTK_weaponStats2DB.Get(_id);
            }
            return FTK_itemsDB.Get(_id);
        }

        /// <summary>
        /// Parses case-insensitively; an unknown name throws, because nothing here catches it.
        /// </summary>
        public static ID GetEnum(string _id)
        {
            return (ID)Enum.Parse(typeof(ID), _id, true);
        }

        /// <summary>
        /// Scans every pipe in the pipe table and returns true at the first one whose m_PipeItem
        /// matches.
        /// </summary>
        public static bool IsPipeItem(ID _id)
        {
            foreach (FTK_pipe pipe in FTK_pipeDB.GetDB().m_Array)
            {
                if (pipe.m_PipeItem == _id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses this entry's m_ID string back to an ID before looking up its display name.
        /// </summary>
        public string GetLocalizedName()
        {
            return FTKHub.Instance.GetItemDisplayName(GetEnum(m_ID));
        }

        /// <summary>
        /// A shop buys an item back at half its worth.
        /// </summary>
        public int GetSellValue(CharacterOverworld _cow, MiniHexInfo _poi)
        {
            // For example, a _goldValue of 30 gives 15.
            return FTKUtil.RoundToInt(_goldValue * 0.5f);
        }

        public bool m_IsBoat;
        public GameObject m_Prefab;
    }
}
