// Stands in for PUN's ServerSettings.
public static class ServerSettings
{
    public static void ResetBestRegionCodeInPreferences()
    {
        PhotonHandler.BestRegionCodeInPreferences = CloudRegionCode.none;
    }
}
