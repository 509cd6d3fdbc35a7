namespace FTK
{
    /// <summary>
    /// Keys of the Google2u.TextMisc rows that online texts carry between clients.
    /// </summary>
    public static class TextMisc
    {
        public const string STR_YouHaveGained = "STR_YouHaveGained";
        public const string STR_StoneHeroTribute = "STR_StoneHeroTribute";
    }
}
