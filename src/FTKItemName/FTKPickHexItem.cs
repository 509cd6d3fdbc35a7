namespace FTKItemName
{
    /// <summary>
    /// An item used on a hex of the board: using it sends the movement to hex picking, which
    /// finishes the use on the picked hex.
    /// </summary>
    public class FTKPickHexItem : FTKItem
    {
        public static FTKPickHexItem gPicking;
        public static CharacterOverworld gPickingCow;

        public override void OnUse(CharacterOverworld _cow, PlayerInventory.ContainerID _container)
        {
            gPicking = this;
            gPickingCow = _cow;
            Movement.Instance.m_MovementFSM.SendEvent("Pick A Hex");
        }
    }
}
