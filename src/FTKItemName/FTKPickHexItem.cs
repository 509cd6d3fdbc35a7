namespace FTKItemName
{
    /// <summary>
    /// An item used on a hex of the board: using it sends the movement to hex picking.
    /// </summary>
    public class FTKPickHexItem : FTKItem
    {
        public override void OnUse(CharacterOverworld _cow, PlayerInventory.ContainerID _container)
        {
            Movement.Instance.m_MovementFSM.SendEvent("Pick A Hex");
        }
    }
}
