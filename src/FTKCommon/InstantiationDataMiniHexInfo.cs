namespace FTKCommon
{
    /// <summary>
    /// The instantiation data slots every point of interest reads; a kind's own slots follow COUNT.
    /// </summary>
    public enum InstantiationDataMiniHexInfo
    {
        COUNT = MiniHexInfo.InstantiationData.COUNT,
    }
}
