// Stands in for the game's platform statistics and achievements: kept on this machine for the run, keyed by the statistic or achievement id.
using System;
using System.Collections.Generic;

namespace StatsAchievements
{
    public static class StatsAchievements
    {
        public static readonly Dictionary<Enum, int> gStatistics = new Dictionary<Enum, int>();
        public static readonly HashSet<Enum> gAchieved = new HashSet<Enum>();

        public static void TryPlayerStatisticAddValue(Enum _statistic, int _value = 1)
        {
            gStatistics.TryGetValue(_statistic, out int value);
            gStatistics[_statistic] = value + _value;
        }

        public static IOSQL.sPlayerStatistic GetPlayerStatistic(Enum _statistic)
        {
            return new IOSQL.sPlayerStatistic { Value = gStatistics.TryGetValue(_statistic, out int value) ? value : null };
        }

        public static void TryPlayerAchievementSetAchieved(Enum _achievement, bool _achieved)
        {
            if (_achieved)
            {
                gAchieved.Add(_achievement);
            }
            else
            {
                gAchieved.Remove(_achievement);
            }
        }
    }
}
