/// <summary>
/// A network behaviour run by each client for its own objects.
/// </summary>
public class FTKNetworkNonMC : FTKNetworkObject
{
}
