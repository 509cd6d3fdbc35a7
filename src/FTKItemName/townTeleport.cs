namespace FTKItemName
{
    /// <summary>
    /// The town teleport: a hex is picked and the character teleports to the town there.
    /// </summary>
    public class townTeleport : FTKPickHexItem
    {
    }
}
