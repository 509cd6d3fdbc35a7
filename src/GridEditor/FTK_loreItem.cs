using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// A lore store entry. Its reveal, unlock and cloud state are kept by LorePersistence.
    /// </summary>
    [Serializable]
    public class FTK_loreItem : GEDataBase
    {
        public enum ID
        {
            None = -1,
            heroHunter = 0,
            heroBlacksmith = 1,
            heroScholar = 2,
            placeTown = 3,
            placeShrine = 4,
            placeHarbor = 5,
            creatureWolf = 6,
            creatureWyrm = 7,
            creatureSprite = 8,
            StoneHeroBronze = 9,
            StoneHeroSilver = 10,
            StoneHeroGold = 11,
        }

        public FTK_loreCategory.ID m_Category = FTK_loreCategory.ID.None;
        public int m_LoreCost;
        public int m_UnlockStageIndex;
        public bool m_Ignore;
        public FTK_statistic.ID m_Stat = FTK_statistic.ID.None;
        public bool m_IsCheckCloud;
        public FTK_dlc.ID m_DLC = FTK_dlc.ID.None;
        public bool m_OptionalDLC;
        public Sprite m_Render;
        public string m_DisplayName = string.Empty;
        public string m_Description = string.Empty;

        public int GetLoreCost()
        {
            return m_LoreCost;
        }

        public bool CanAfford()
        {
            return LorePersistence.Instance.GetLore() >= GetLoreCost();
        }

        /// <summary>
        /// A cloud checked entry is revealed while the cloud makes it available.
        /// </summary>
        public bool IsReveal()
        {
            return LorePersistence.Instance.IsReveal(GetEnum(m_ID)) || (m_IsCheckCloud && IsCloudAvailable());
        }

        public bool IsUnlock()
        {
            return LorePersistence.Instance.IsUnlock(GetEnum(m_ID));
        }

        public void Unlock()
        {
            LorePersistence.Instance.Unlock(GetEnum(m_ID));
        }

        public bool IsCloudAvailable()
        {
            bool available;
            return LorePersistence.Instance.m_CloudAvailable.TryGetValue(GetEnum(m_ID), out available) && available;
        }

        public FTK_statistic GetStatistic()
        {
            return FTK_statisticDB.Get(m_Stat);
        }

        public FTK_statistic.ID GetStatisticID()
        {
            return m_Stat;
        }

        public static FTK_loreItem.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_loreItem.ID)System.Enum.Parse(typeof(FTK_loreItem.ID), _id, true);
            }
            catch (ArgumentException)
            {
                Debug.LogWarning(_id + "- not found in " + "FTK_loreItem");
                return FTK_loreItem.ID.None;
            }
        }
    }
}
