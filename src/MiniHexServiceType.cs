/// <summary>
/// The services a point of interest can offer, which GetServices lists and GetServiceCost prices.
/// </summary>
public enum MiniHexServiceType
{
    Inn,
    Healer,
    Priest,
    Meditation,
    BoatRepair,
    BoatReclaim,
}
