// Stands in for the game's statistics uploader: nothing leaves this machine; submits are counted.
namespace StatsAchievements
{
    public static class StatsCollector
    {
        public static int gSubmits;

        public static void DoSubmit()
        {
            gSubmits++;
        }
    }
}
