/*
 * Holds the board side of a player's character. It is built from network instantiation data,
 * inserted into the hub's character list in turn order, and tracked on the hex it stands on. It
 * marks the hex's point of interest as visited, sets off hazards there, and routes equip and
 * backpack changes through the player inventory. SnapTo is the only method here that assigns
 * m_HexLand, and it keeps each hex's player list in step. SnapToRPC, ArrivedOnHexLand,
 * AttackMoveToFinish and PortalMoveTo all move the character through it.
 */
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

    /// <summary>
    /// The slots of the instantiation data a character is made with.
    /// </summary>
    public enum InstantiationData
    {
        /// <summary>
        /// Each member's value is the index of its slot in the instantiation data array that
        /// OnPhotonInstantiate reads. Inserting or reordering members shifts every later index.
        /// </summary>
        IsLoading,
        TurnIndex,
        PhotonID,
        CharacterName,
        PlayerClass,
        HexParentIndex,
        HexIndex,
        MainColor,
        SkinColor,
        HairColor,
        IsNewCharacter,
        SkinType,
        Helmet,
        Backpack,
        Armor,
        COUNT
    }

    /// <summary>
    /// Holds the same three values that AttackMoveToFinish takes: whether the character was on a
    /// boat, that boat's hex, and the direction it faced.
    /// </summary>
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
    public ItemContainer m_Backpack { get { return m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack); } }
    [System.NonSerialized]
    public bool m_IsLoading;
    [System.NonSerialized]
    public FTK_playerGameStart.SkinType m_SkinType;
    [System.NonSerialized]
    public Color m_SkinColor;
    [System.NonSerialized]
    public Color m_HairColor;

    /// <summary>
    /// A character made by the network takes its player, name, class and looks from the
    /// instantiation data, joins the hub's characters in turn order and stands on its hex.
    /// </summary>
    public override void OnPhotonInstantiate(PhotonMessageInfo _info)
    {
        // Each unboxing cast expects the creator to have put the matching type in that slot; a
        // slot of the wrong type throws InvalidCastException.
        object[] data = m_PhotonView.instantiationData;
        m_IsLoading = (bool)data[(int)InstantiationData.IsLoading];
        // The second part is the Photon player's ID, which IsOwner compares with the local
        // player's.
        m_FTKPlayerID = new FTKPlayerID((int)data[(int)InstantiationData.TurnIndex], (int)data[(int)InstantiationData.PhotonID]);
        name = "Player" + (m_FTKPlayerID.TurnIndex + 1);
        m_CharacterStats.m_CharacterName = (string)data[(int)InstantiationData.CharacterName];
        m_CharacterStats.m_ColorMain = (Color)data[(int)InstantiationData.MainColor];
        m_SkinColor = (Color)data[(int)InstantiationData.SkinColor];
        m_HairColor = (Color)data[(int)InstantiationData.HairColor];
        m_SkinType = (FTK_playerGameStart.SkinType)data[(int)InstantiationData.SkinType];
        // Only a new character gets its class's starting stats; for any other character the stats
        // are left untouched here.
        if ((bool)data[(int)InstantiationData.IsNewCharacter])
        {
            m_CharacterStats.SetStartingValues((FTK_playerGameStart.ID)data[(int)InstantiationData.PlayerClass]);
        }
        m_UIPlayMainHud.m_CharacterOverworld = this;
        // If no child has a CharacterDummy this gives null, and the next line throws.
        m_CurrentDummy = GetComponentInChildren<CharacterDummy>();
        m_CurrentDummy.m_CharacterOverworld = this;
        m_CurrentDummy.FID = m_FTKPlayerID;
        EncounterSession.Instance.m_PlayerDummies[m_FTKPlayerID] = m_CurrentDummy;

        // Finds the first character with a higher turn index and inserts this one before it; a
        // result of -1 means none was found, and the character is appended. For example, turn
        // indices [0, 2] and a new 1 give place 1 and the list [0, 1, 2]. A character with the
        // same turn index goes after the existing one.
        int place = FTKHub.Instance.m_CharacterOverworlds.FindIndex(_cow => _cow.m_FTKPlayerID.TurnIndex > m_FTKPlayerID.TurnIndex);
        FTKHub.Instance.m_CharacterOverworlds.Insert(place < 0 ? FTKHub.Instance.m_CharacterOverworlds.Count : place, this);
        // The snap is instant and not an arrival, so spawning marks no point of interest as
        // visited and sets off no hazard.
        SnapToRPC((int)data[(int)InstantiationData.HexParentIndex], (int)data[(int)InstantiationData.HexIndex], true, false);
    }

    [PunRPC]
    public void StateDataDeserializeDone()
    {
        // Ends the loading phase that the IsLoading slot began.
        m_IsLoading = false;
    }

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
        // The && checks stop at the first null, so a hex without an air point of interest gives
        // false.
        return m_HexLand != null && m_HexLand.m_AirPOI != null && m_HexLand.m_AirPOI.m_CarryingPlayers.Contains(this);
    }

    public bool IsInAir()
    {
        // IsInAirShip returning true guarantees that m_HexLand and its air point of interest are
        // non-null before IsOnLand is called.
        return IsInAirShip() && !m_HexLand.m_AirPOI.IsOnLand();
    }

    public void SetVisible(bool _visible)
    {
        m_Avatar.gameObject.SetActive(_visible);
    }

    public void Vibrate()
    {
        // Vibrates every joystick of Rewired's system player, not only a controller belonging to
        // this character.
        foreach (Rewired.Joystick joystick in Rewired.ReInput.players.GetSystemPlayer().controllers.Joysticks)
        {
            joystick.SetVibration(1.0f, 0.25f);
        }
    }

    public void SetCameraTarget(bool _instant)
    {
        m_FollowHelper.SetCameraTarget(_instant);
    }

    /// <summary>
    /// Moves the character from its hex onto _hexLand; an arrival counts as a visit to the hex's
    /// point of interest.
    /// </summary>
    public void SnapTo(HexLand _hexLand, bool _instant, bool _arrive)
    {
        if (m_HexLand != null)
        {
            m_HexLand.m_PlayersInHex.Remove(this);
        }
        m_HexLand = _hexLand;
        m_HexLand.m_PlayersInHex.Add(this);
        transform.position = m_HexLand.transform.position;
        // ArrivedOnHexLand sees m_HexLand already equal to _hexLand, so it does not snap a second
        // time.
        if (_arrive)
        {
            ArrivedOnHexLand(m_HexLand);
        }
    }

    [PunRPC]
    public void SnapToRPC(int _parentIndex, int _index, bool _instant, bool _arrive)
    {
        // The hex is named by its parent and index, so the call travels as plain ints.
        SnapTo(FTKHub.Instance.GetHexLand(new HexLandID(_parentIndex, _index)), _instant, _arrive);
    }

    public void ArrivedOnHexLand(HexLand _hexLand)
    {
        // When called directly, it first moves the character as a non-arrival, which cannot call
        // back into this method.
        if (m_HexLand != _hexLand)
        {
            SnapTo(_hexLand, false, false);
        }
        MiniHexInfo poi = _hexLand.GetPOI();
        if (poi != null && !poi.m_VisitedBy.Contains(m_FTKPlayerID))
        {
            poi.m_VisitedBy.Add(m_FTKPlayerID);
        }
        // The as cast gives null for a null or non-hazard point of interest. A hazard's
        // OnPlayerEnter runs on every arrival, whether or not the hex was visited before.
        MiniHexHazard hazard = poi as MiniHexHazard;
        if (hazard != null)
        {
            hazard.OnPlayerEnter(this);
        }
    }

    /// <summary>
    /// The end of an attack move: one who set out from a boat is back aboard on the boat's hex,
    /// facing the way it looked at the start; one on land stays on the hex it fought on.
    /// </summary>
    public void AttackMoveToFinish(bool _wasOnBoat, HexLandID _boatHex, Vector3 _startLook, ContinueFSM _cfsm)
    {
        // A character on land is not moved, so it stays where the attack left it; in both cases
        // the FSM then continues.
        if (_wasOnBoat)
        {
            SnapTo(_boatHex.GetHexLand(), true, false);
            ScaleDownPlayer(false);
            // Looking at the position plus the saved direction restores the facing the character
            // had before the attack.
            transform.LookAt(transform.position + _startLook);
        }
        _cfsm.Continue(null);
    }

    [PunRPC]
    public void SetOverworldAnimRPC(string _anim)
    {
        m_Avatar.m_Animator.SetTrigger(_anim);
    }

    [PunRPC]
    public void SpawnHudTextRPC(string _text, string _subText)
    {
        m_UIPlayMainHud.ShowHudText(_text, _subText);
    }

    public void ResetPlayerAction()
    {
    }

    public void PlayCharacterAbilityEvent(string _text = "", string _subText = "")
    {
        m_UIPlayMainHud.ShowHudText(_text, _subText);
    }

    public void AddItemToBackpack(FTK_itembase.ID _item, bool _notify = true)
    {
        m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).Add(_item, 1);
    }

    public void RemoveItemFromBackpack(FTK_itembase.ID _item)
    {
        RemoveItem(PlayerInventory.ContainerID.Backpack, _item);
    }

    /// <summary>
    /// Equips the item whether or not the backpack holds it (a reward, a purchase).
    /// </summary>
    public void ForceEquip(FTK_itembase.ID _item, bool _notify)
    {
        // The item is removed from the backpack only if the backpack holds it, so an item from
        // elsewhere is equipped with no removal.
        if (m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ContainsKey(_item))
        {
            RemoveItemFromBackpack(_item);
        }
        // Pipe items do not go into a slot: the pipe database entry whose item matches is found,
        // and its ID is stored on the stats.
        if (FTK_itembase.IsPipeItem(_item))
        {
            m_CharacterStats.m_Pipe = (FTK_pipe.ID)FTK_pipeDB.GetDB().GetIntFromID(System.Array.Find(FTK_pipeDB.GetDB().m_Array, _p => _p.m_PipeItem == _item).m_ID);
        }
        else
        {
            // Any other item goes into its slot, and whatever the slot held goes back to the
            // backpack.
            PutInSlot(_item);
        }
    }

    public bool HasInventoryBoatItem()
    {
        // Builds the whole list of boat choices only to test whether it is non-empty.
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
        // A portal move is instant and counts as an arrival, so the destination's point of
        // interest is visited and a hazard there goes off.
        SnapTo(_hexLand, true, true);
    }

    public void UpdatePlayerAction(int _action)
    {
        m_PlayerAction = _action;
    }
}
