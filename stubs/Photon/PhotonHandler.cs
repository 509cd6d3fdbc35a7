// Stands in for PUN's PhotonHandler: the best region, kept in PlayerPrefs.
using System;
using UnityEngine;

public static class PhotonHandler
{
    const string PrefsKey = "PUNCloudBestRegion";

    public static CloudRegionCode BestRegionCodeInPreferences
    {
        get
        {
            return Enum.TryParse(PlayerPrefs.GetString(PrefsKey, string.Empty), out CloudRegionCode code) ? code : CloudRegionCode.none;
        }
        set
        {
            if (value == CloudRegionCode.none)
            {
                PlayerPrefs.DeleteKey(PrefsKey);
            }
            else
            {
                PlayerPrefs.SetString(PrefsKey, value.ToString());
            }
        }
    }
}
