using System;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// A point of interest standing on a hex of the board: its menus, its shop stock and its turn update.
/// </summary>
public class MiniHexInfo : FTKNetworkObject
{
    public enum InstantiationData
    {
        IsLoading,
        HexParentIndex,
        HexIndex,
        COUNT
    }

    public enum MiniHexType
    {
        None,
        Town,
        Enemy,
        EnemyCamp,
        Sanctum,
        StoneHero,
        Dungeon,
        Utility,
        Portal,
        SafeCamp,
        AlluringPool,
        MiniEncounter,
        Fire,
        Chaos,
        DeadAdventurer,
        Boat,
        Poison,
        Volcano,
    }

    public class MenuPOIDisplayValues
    {
        public string m_Title;
        public string m_Top;
        public string m_Bottom;
        public Color m_TitleColor = Color.white;

        public MenuPOIDisplayValues(MiniHexInfo _poi)
        {
            m_Title = _poi.GetPOIDisplayValue();
        }
    }

    public MiniHexType m_MiniHexType;
    public HexLand m_HexLand;
    public FollowHelper m_FollowHelper;
    public GameObject m_LockFx;
    public bool m_Locked;
    [NonSerialized]
    public bool m_IsDeserializing;
    public List<FTKPlayerID> m_VisitedBy = new List<FTKPlayerID>();
    public Dictionary<FTK_itembase.ID, int> m_ShopItemStock = new Dictionary<FTK_itembase.ID, int>();
    public ItemContainer m_ShopItemStockCurrent = new ItemContainer();

    /// <summary>
    /// The point of interest takes its hex and kind from the instantiation data, stands on the hex
    /// and reads its own slots in Awake2.
    /// </summary>
    public override void OnPhotonInstantiate(PhotonMessageInfo _info)
    {
        object[] data = m_PhotonView.instantiationData;
        PlaceAt((int)data[(int)InstantiationData.HexParentIndex], (int)data[(int)InstantiationData.HexIndex]);
        Awake2();
    }

    public virtual void Awake2()
    {
    }

    public virtual void Initialize()
    {
    }

    public virtual void UpdateTurn(bool _isNewRound)
    {
    }

    public virtual string GetIDString()
    {
        return m_MiniHexType.ToString();
    }

    public virtual string GetPOIDisplayValue()
    {
        return FTKHub.Localized<Google2u.TextMisc>("STR_" + GetIDString());
    }

    public virtual MenuPOIDisplayValues GetMenuDisplayValues()
    {
        MenuPOIDisplayValues values = new MenuPOIDisplayValues(this);
        values.m_Top = FTKHub.Localized<Google2u.TextLore>("STR_" + GetIDString() + "Popup");
        values.m_Bottom = FTKHub.Localized<Google2u.TextLore>("STR_" + GetIDString() + "Lore");
        return values;
    }

    public virtual PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();
        profile.m_Title = GetPOIDisplayValue();
        profile.m_StateLocked = m_Locked;
        return profile;
    }

    public virtual string GetBuyMenuDisplayTitle()
    {
        return GetPOIDisplayValue();
    }

    public virtual float GetCostMultiplier(CharacterOverworld _cow)
    {
        return 1f;
    }

    public virtual List<MiniHexServiceType> GetServices()
    {
        return new List<MiniHexServiceType>();
    }

    public virtual int GetServiceCost(MiniHexServiceType _serviceType, CharacterOverworld _cow, bool _priceScale)
    {
        return 0;
    }

    /// <summary>
    /// The location's menu for the character when the location offers one; else the turn goes on.
    /// </summary>
    public virtual void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
    {
        if (!m_VisitedBy.Contains(_cow.m_FTKPlayerID))
        {
            m_VisitedBy.Add(_cow.m_FTKPlayerID);
        }
        if (ShowLocationMenu())
        {
            uiLocationMenuDisplay.Instance.ShowMenu(this, _cow, _isStartTurn, false, _cfsm);
        }
        else
        {
            _cfsm.Continue();
        }
    }

    public virtual bool ShowLocationMenu()
    {
        return !m_Locked;
    }

    public virtual void OnShowLocationMenu(CharacterOverworld _cow)
    {
    }

    public virtual void OnHideLocationMenu()
    {
    }

    public virtual void SetMenuEntryAppearance(CharacterOverworld _cow, bool _isStartOfTurn, uiLocationMenuEntry _entry, bool _isPeep)
    {
    }

    public virtual bool ShowInRange()
    {
        return false;
    }

    public virtual bool HasMoreInfo => false;

    public virtual string GetMoreInfoString()
    {
        return string.Empty;
    }

    public virtual HexLand.Type AppearAs()
    {
        return m_HexLand.m_Type;
    }

    public virtual int GetInRangeRadius(bool _enemyAmbushed)
    {
        return 0;
    }

    public virtual void GetPickupRange(List<HexLand> _list)
    {
    }

    [NonSerialized]
    public bool m_Deactivated;
    [NonSerialized]
    public bool m_Hidden;

    public virtual void DeactivateHex()
    {
        m_Deactivated = true;
    }

    public virtual void ActivateHex()
    {
        m_Deactivated = false;
    }

    [NonSerialized]
    public GameObject m_ActiveFx;

    /// <summary>
    /// The effect that marks a point of interest still to be used.
    /// </summary>
    public void ActiveFxToggle(bool _on)
    {
        if (m_ActiveFx == null)
        {
            m_ActiveFx = UnityEngine.Object.Instantiate(FTKHex.Instance.m_FxPoiActive, transform);
        }
        m_ActiveFx.SetActive(_on);
    }

    public void PoiEffectToggle(bool _on)
    {
    }

    [NonSerialized]
    public bool m_BlockLocationMenu;
    /// <summary>
    /// A new point of interest starts counting its rounds on the board; the upkeep clears it after _rounds.
    /// </summary>
    public void CreateTimer(int _rounds)
    {
        if (!m_IsDeserializing)
        {
            m_RoundsOnBoard = 0;
        }
    }

    /// <summary>
    /// The menu closes and the character's turn ends.
    /// </summary>
    public void OnLeaveOrEndTurn(CharacterOverworld _cow)
    {
        uiLocationMenuDisplay.Instance.StartShutdown();
        uiLocationMenuDisplay.Instance.ForceEndTurn();
    }

    public void FlashPoiFx()
    {
    }

    public void HidePoi()
    {
        gameObject.SetActive(false);
    }

    [NonSerialized]
    public GameObject m_AttachedObject;
    [NonSerialized]
    public AkEventID m_EnterSoundEvent = new AkEventID();
    public AkEventID m_ExitSoundEvent = new AkEventID();

    public void AttachGameObject(GameObject _art, bool _worldPositionStays = false, float _height = 0.0f)
    {
        m_AttachedObject = _art;
        _art.transform.SetParent(transform, _worldPositionStays);
        _art.transform.localPosition = new Vector3(0.0f, _height, 0.0f);
    }

    public string GetPoiLockedDisplayString()
    {
        return string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_PoiLocked"), GetPOIDisplayValue());
    }

    public virtual string GetFoundInfoString()
    {
        return string.Empty;
    }

    public void DrawInRange(bool _show)
    {
    }

    public virtual void OnMouseOver()
    {
    }

    public virtual void OnMouseOff()
    {
    }

    public bool HasSiegeQuest()
    {
        return false;
    }

    /// <summary>
    /// The boats a shore market sells: the items the item table marks as boats.
    /// </summary>
    public List<FTK_itembase.ID> GetBoatItemsForSale()
    {
        List<FTK_itembase.ID> boats = new List<FTK_itembase.ID>();
        foreach (FTK_itembase item in FTK_itemsDB.GetDB().m_Array)
        {
            if (item.m_IsBoat)
            {
                boats.Add((FTK_itembase.ID)FTK_itemsDB.GetDB().GetIntFromID(item.m_ID));
            }
        }
        return boats;
    }

    public void InstantiateLockFX(GameObject _fx)
    {
        m_LockFx = UnityEngine.Object.Instantiate(_fx, transform);
    }

    public void SyncMembers(params string[] _members)
    {
        foreach (string member in _members)
        {
            SyncMember(member);
        }
    }

    public void SyncShopStock()
    {
        SyncMembers("m_ShopItemStock", "m_ShopItemStockCurrent");
    }

    [PunRPC]
    public void BuyDoneRPC(FTKPlayerID _buyer, FTK_itembase.ID _item, int _price, bool _fromStock)
    {
        if (_fromStock)
        {
            m_ShopItemStockCurrent.Add(FTK_itembase.IsPipeItem(_item) ? FTK_itembase.ID.pipeUpgrade : _item, -1);
        }
        CharacterOverworld cow = FTKHub.Instance.GetCharacterOverworldByFID(_buyer);
        if (cow != null && cow.IsOwner)
        {
            cow.m_CharacterStats.m_Gold -= _price;
            if (!_fromStock && FTK_itemsDB.GetDB().GetEntry(_item).m_IsBoat)
            {
                LaunchBoat(cow);
            }
            else if (FTK_itembase.IsPipeItem(_item))
            {
                cow.ForceEquip(_item, true);
            }
            else
            {
                cow.AddItemToBackpack(_item, true);
            }
        }
    }

    /// <summary>
    /// A boat is put on the first free water hex beside the location and the character boards it.
    /// </summary>
    void LaunchBoat(CharacterOverworld _cow)
    {
        HexLand water = m_HexLand.m_Neighbors.Find(n => n.IsWater() && n.m_POI == null && n.m_PlayersInHex.Count == 0);
        MiniHexBoat boat = PhotonNetwork.InstantiateSceneObject("MMboat", water.transform.position, Quaternion.identity, 0, new object[]
        {
            false,
            water.m_ParentIndex,
            water.m_Index
        }).GetComponent<MiniHexBoat>();
        boat.m_Health = _cow.m_CharacterStats.m_BoatMaxHealth;
        boat.m_Owner = _cow;
        _cow.SnapTo(water, true, true);
    }

    /// <summary>
    /// The point of interest leaves its hex and the board's list; _destroy removes it from the scene.
    /// </summary>
    [PunRPC]
    public void DetachPOI(bool _destroy)
    {
        if (m_HexLand.m_POI == this)
        {
            m_HexLand.m_POI = null;
        }
        GameLogic.Instance.GetPOIList(m_MiniHexType).Remove(this);
        if (_destroy)
        {
            Destroy(gameObject);
        }
    }

    [NonSerialized]
    public bool m_Decaying;
    [FTKSerialize]
    public int m_RoundsOnBoard;

    /// <summary>
    /// Stands the point of interest on the hex at _bigIndex/_smallIndex and lists it with the board's points of interest.
    /// </summary>
    public void PlaceAt(int _bigIndex, int _smallIndex)
    {
        if (m_HexLand != null && m_HexLand.m_POI == this)
        {
            m_HexLand.m_POI = null;
        }
        m_HexLand = FTKHub.Instance.GetHexLand(new HexLandID(_bigIndex, _smallIndex));
        m_HexLand.m_POI = this;
        transform.SetParent(m_HexLand.transform, false);
        transform.localPosition = Vector3.zero;
        List<MiniHexInfo> list = GameLogic.Instance.GetPOIList(m_MiniHexType);
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    /// <summary>
    /// The point of interest grows into view over the decay time given.
    /// </summary>
    public void AppearHex(FTK_hexDecayTime.ID _time)
    {
        StartCoroutine(ScaleOver(FTK_hexDecayTimeDB.Get(_time).m_Seconds, 0.0f, 1.0f));
    }

    /// <summary>
    /// The point of interest shrinks away over the decay time given, then leaves its hex and the board's lists.
    /// </summary>
    [PunRPC]
    public void DecayHexRPC(FTK_hexDecayTime.ID _time)
    {
        if (m_Decaying)
        {
            return;
        }
        m_Decaying = true;
        StartCoroutine(Decay(FTK_hexDecayTimeDB.Get(_time).m_Seconds));
    }

    System.Collections.IEnumerator Decay(float _seconds)
    {
        yield return ScaleOver(_seconds, 1.0f, 0.0f);
        GameLogic.Instance.GetPOIList(m_MiniHexType).Remove(this);
        if (m_HexLand.m_POI == this)
        {
            m_HexLand.m_POI = null;
        }
        m_Decaying = false;
        Destroy(gameObject);
    }

    System.Collections.IEnumerator ScaleOver(float _seconds, float _from, float _to)
    {
        for (float t = 0.0f; t < _seconds; t += Time.deltaTime)
        {
            transform.localScale = Vector3.one * Mathf.Lerp(_from, _to, t / _seconds);
            yield return null;
        }
        transform.localScale = Vector3.one * _to;
    }

    /// <summary>
    /// A point of interest made during play is set up once made (_initialize); it has no saved state to read.
    /// </summary>
    [PunRPC]
    public void StateDataDeserialize(string _state, bool _initialize)
    {
        if (_initialize)
        {
            Initialize();
        }
    }
}
