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
        HexParentIndex,
        HexIndex,
        MiniHexType,
        COUNT
    }

    public enum MiniHexType
    {
        None,
        Town,
        Sanctum,
        StoneHero,
        Dungeon,
        Utility,
        Portal,
        SafeCamp,
    }

    public class MenuPOIDisplayValues
    {
        public string m_Title;
        public string m_Top;
        public string m_Bottom;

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
        m_HexLand = FTKHub.Instance.GetHexLand(new HexLandID((int)data[(int)InstantiationData.HexParentIndex], (int)data[(int)InstantiationData.HexIndex]));
        m_MiniHexType = (MiniHexType)data[(int)InstantiationData.MiniHexType];
        m_HexLand.m_POI = this;
        transform.SetParent(m_HexLand.transform, false);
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
        throw new NotImplementedException();
    }

    public virtual PoiProfile GetPOIProfile()
    {
        throw new NotImplementedException();
    }

    public virtual string GetBuyMenuDisplayTitle()
    {
        throw new NotImplementedException();
    }

    public virtual float GetCostMultiplier(CharacterOverworld _cow)
    {
        throw new NotImplementedException();
    }

    public virtual List<MiniHexServiceType> GetServices()
    {
        throw new NotImplementedException();
    }

    public virtual int GetServiceCost(MiniHexServiceType _serviceType, CharacterOverworld _cow, bool _priceScale)
    {
        throw new NotImplementedException();
    }

    public virtual void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
    {
    }

    public virtual bool ShowLocationMenu()
    {
        throw new NotImplementedException();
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
        throw new NotImplementedException();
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

    public void ActiveFxToggle(bool _on)
    {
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
    public AkEventID m_EnterSoundEvent;

    public void AttachGameObject(GameObject _art, bool _worldPositionStays = false, float _height = 0.0f)
    {
        m_AttachedObject = _art;
        _art.transform.SetParent(transform, _worldPositionStays);
        _art.transform.localPosition = new Vector3(0.0f, _height, 0.0f);
    }

    public string GetPoiLockedDisplayString()
    {
        throw new NotImplementedException();
    }

    public virtual string GetFoundInfoString()
    {
        throw new NotImplementedException();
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
        throw new NotImplementedException();
    }

    public List<FTK_itembase.ID> GetBoatItemsForSale()
    {
        throw new NotImplementedException();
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
    }

    [PunRPC]
    public void DetachPOI(bool _destroy)
    {
    }
}
