using GridEditor;
using UnityEngine;

/// <summary>
/// A player's character on the board: its stats, its combat dummy, its place and its turn state.
/// </summary>
public partial class CharacterOverworld
{
    public enum ResurrectionType
    {
        Normal,
        Town,
        Sanctum,
        Combat,
    }

    public enum MovementMode
    {
        Normal,
        Attack,
    }

    public class BoatBeforeEncounter
    {
        public bool m_WasOnBoat;
        public HexLandID m_WasBoatHex;
        public Vector3 m_StartLook;
    }

    public CharacterStats m_CharacterStats;
    public uiPlayMainHud m_UIPlayMainHud;
    public CharacterEventListener m_Avatar;
    public Transform m_Navigator;
    public FollowHelper m_FollowHelper;
    public PlayMakerFSM m_TurnEngage;
    public RegisterFSMVar[] m_FSMVarsGlobal;

    [System.NonSerialized]
    public FTKPlayerID m_FTKPlayerID;
    [System.NonSerialized]
    public CharacterDummy m_CurrentDummy;
    [System.NonSerialized]
    public HexLand m_HexLand;
    [System.NonSerialized]
    public bool m_WaitForRespawn;
    [System.NonSerialized]
    public int m_TownTeleportUses;
    [System.NonSerialized]
    public bool m_EnteredDungeon;
    [System.NonSerialized]
    public bool m_RecievedItemThisTurn;
    [System.NonSerialized]
    public MovementMode m_MovementMode;
    [System.NonSerialized]
    public BoatBeforeEncounter m_BoatBeforeEncounter = new BoatBeforeEncounter();
    [System.NonSerialized]
    public int m_PlayerAction;
    [System.NonSerialized]
    public ItemContainer m_Backpack = new ItemContainer();

    public bool IsOwner { get { return m_FTKPlayerID.PhotonID == PhotonNetwork.player.ID; } }

    public MiniHexInfo GetPOI()
    {
        return m_HexLand != null ? m_HexLand.GetPOI() : null;
    }

    public bool IsInDungeon()
    {
        return m_EnteredDungeon;
    }

    public void SetEnteredDungeon(bool _entered)
    {
        m_EnteredDungeon = _entered;
    }

    public bool IsInAirShip()
    {
        throw new System.NotImplementedException();
    }

    public bool IsInAir()
    {
        throw new System.NotImplementedException();
    }

    public void SetVisible(bool _visible)
    {
        m_Avatar.gameObject.SetActive(_visible);
    }

    public void SetCameraTarget(bool _instant)
    {
    }

    public void SnapTo(HexLand _hexLand, bool _instant, bool _arrive)
    {
    }

    public void SnapToRPC(int _parentIndex, int _index, bool _instant, bool _arrive)
    {
    }

    public void ArrivedOnHexLand(HexLand _hexLand)
    {
    }

    public void AttackMoveToFinish(bool _wasOnBoat, HexLandID _boatHex, Vector3 _startLook, ContinueFSM _cfsm)
    {
    }

    public void SetOverworldAnimRPC(string _anim)
    {
    }

    public void SpawnHudTextRPC(string _text, string _subText)
    {
    }

    public void ResetPlayerAction()
    {
    }

    public void PlayCharacterAbilityEvent(string _text = "", string _subText = "")
    {
    }

    public void AddItemToBackpack(FTK_itembase.ID _item, bool _notify)
    {
        m_Backpack.Add(_item, 1);
    }

    public void RemoveItemFromBackpack(FTK_itembase.ID _item)
    {
        m_Backpack.Add(_item, -1);
    }

    public void ForceEquip(FTK_itembase.ID _item, bool _notify)
    {
    }

    public bool HasInventoryBoatItem()
    {
        return m_CharacterStats.GetAllBoatLaunchChoices().Count > 0;
    }

    public bool HasInventoryItem(FTK_itembase.ID _item)
    {
        return m_Backpack.GetItemCount(_item) > 0;
    }

    /// <summary>
    /// Moves the character onto the hex a portal leads to.
    /// </summary>
    public void PortalMoveTo(HexLand _hexLand)
    {
        SnapTo(_hexLand, true, true);
    }

    public void UpdatePlayerAction(int _action)
    {
        m_PlayerAction = _action;
    }
}
