// Stands in for the game's local statistics store: the record a statistic is read as.
public static class IOSQL
{
    public struct sPlayerStatistic
    {
        public int? Value;
    }
}
