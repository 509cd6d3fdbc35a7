using System;

/// <summary>
/// The network regions in the order the region list shows them, with their display names.
/// </summary>
[Serializable]
public class RegionCodeLookup
{
    public CloudRegionCode[] m_RegionListOrder =
    {
        CloudRegionCode.us, CloudRegionCode.usw, CloudRegionCode.cae, CloudRegionCode.sa, CloudRegionCode.eu,
        CloudRegionCode.asia, CloudRegionCode.jp, CloudRegionCode.kr, CloudRegionCode.@in, CloudRegionCode.au, CloudRegionCode.cn,
    };

    static readonly string[] gRegionTextIDs =
    {
        "STR_REGION_EUROPE", "STR_REGION_US_EAST", "STR_REGION_ASIA", "STR_REGION_JAPAN", null, "STR_REGION_AUSTRALIA",
        "STR_REGION_US_WEST", "STR_REGION_SOUTH_AMERICA", "STR_REGION_CANADA_EAST", "STR_REGION_SOUTH_KOREA", "STR_REGION_INDIA",
        null, null, "STR_REGION_CHINA",
    };

    public string GetPhotonRegionString(CloudRegionCode _code)
    {
        string id = gRegionTextIDs[(int)_code];
        return id != null ? FTKHub.Localized<Google2u.TextMenu>(id) : _code.ToString();
    }

    /// <summary>
    /// The region's place in the list; a region not listed shows as the first.
    /// </summary>
    public int GetDisplayIndex(CloudRegionCode _code)
    {
        return Math.Max(0, Array.IndexOf(m_RegionListOrder, _code));
    }
}
