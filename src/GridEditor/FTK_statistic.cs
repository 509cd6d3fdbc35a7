/*
 * Holds a tracked statistic with its threshold value and compares the player's current value
 * against that threshold. GetEnum turns a row id into the enum case-insensitively, logging a
 * warning and giving None when nothing matches.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_statistic : GEDataBase
    {
        public enum ID
        {
            None = -1,
            STAT_CELLAR_ROOM_COUNT = 0,
            STAT_LORE_ENTRIES_UNLOCKED = 1,
            STAT_SHIPWRECKS = 2,
            STAT_WIN_KINGDOM_EASY = 3,
            STAT_WIN_KINGDOM_MEDIUM = 4,
            STAT_WIN_KINGDOM_HARD = 5,
            STAT_WIN_SEAKING_EASY = 6,
            STAT_WIN_SEAKING_MEDIUM = 7,
            STAT_WIN_SEAKING_HARD = 8,
            STAT_LU_STONE_HERO_TRIBUTES = 9,
            STAT_HERO_STATUES_TRIBUTED = 10,
            STAT_SANCTUMS_DEVOTED = 11,
            STAT_LU_FOREST_SANCTUM_DEVOTES = 12,
        }

        public int m_StatValue;
        public bool m_ShareStatsRequireAll;

        /// <summary>
        /// True once this statistic's value has reached its reveal value.
        /// </summary>
        public bool CheckRevealStat()
        {
            // The player value is nullable, and a missing value makes the check false rather than
            // throwing.
            int? value = StatsAchievements.StatsAchievements.GetPlayerStatistic(GetEnum(m_ID)).Value;
            // The threshold is inclusive: with m_StatValue 5, a value of 5 reveals and 4 does not,
            // and a threshold of 0 passes for any value that is present and not negative.
            return value.HasValue && value.Value >= m_StatValue;
        }

        public static FTK_statistic.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_statistic.ID)System.Enum.Parse(typeof(FTK_statistic.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_id + "- not found in " + "FTK_statistic");
                return FTK_statistic.ID.None;
            }
        }
    }
}
