/*
 * Runs the context menu for an item icon. Show picks a menu type from the icon's container (shop,
 * equipped slot or backpack), turns on the matching buttons, and places the panel beside the
 * pointer, or at a fixed x target when a controller opened it. The buttons are built once in
 * Awake, and each click goes through OnClick to an Action handler that works on the remembered
 * icon and character. While the menu is open, a LastItemIcon listens to the icon's container
 * ChangeEvent, so the menu re-finds the icon and refreshes its buttons, or hides when the item is
 * gone or can no longer be bought. Hide drops that subscription before deactivating and closing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GridEditor;
using Google2u;

public class uiPopupMenu : FTKInputFocus, IPointerClickHandler
{
    public enum Action
    {
        Use,
        Equip,
        Unequip,
        Hide,
        Unhide,
        Sell,
        Give,
        Buy,
        BuyEquip,
        Close
    }
    public enum MenuType
    {
        Backpack,
        Equiped,
        Shop
    }

    /// <summary>
    /// Describes one Action for Awake: how many button copies to build (Give needs one per other
    /// character), the text key passed to localization, and the icon size applied to each copy.
    /// </summary>
    [System.Serializable]
    public class PopupButton
    {
        public Action m_Action;
        public string m_DisplayName;
        public int m_Count;
        public Vector2 m_IconSize = new Vector2(46,40);
    }
    public Text m_Title;
    public PopupButton[] m_Popups;
    public uiPopupMenuButton m_ButtonPrefab;
    public Texture m_GoldIcon;
    public Transform m_DisplayRoot;
    public RectTransform m_InventoryTarget;
    public RectTransform m_ShopTarget;
    public float m_ShopYOffset;
    /// <summary>
    /// Added to the x position in Show, e.g. mouse x 500 and panel width 200 give 500 + 100 - 50 =
    /// 550.
    /// </summary>
    public int m_BSOffset = -50;
    /// <summary>
    /// Set by Show and set back to null by MenuReset, so it is null whenever no item is being
    /// tracked.
    /// </summary>
    LastItemIcon m_LastItemIcon;
    MenuType m_MenuType;    

    /// <summary>
    /// Remembers the item by ID and by the icon's parent transform, so a rebuilt icon in the same
    /// container can be found again. The constructor subscribes the menu's change handler to the
    /// container, and Done must be called once to remove it.
    /// </summary>
    class LastItemIcon
    {
        Transform m_ItemIconRoot;
        uiItemContainerBase m_uiItemContainer;
        uiItemIcon m_ItemIcon;        
        
        FTK_itembase.ID m_ItemId = FTK_itembase.ID.None;
        public LastItemIcon(uiItemIcon _itemIcon)
        {
            m_uiItemContainer = _itemIcon.GetUIContainer();
            m_ItemIconRoot = _itemIcon.transform.parent;
            m_ItemId = _itemIcon.m_ItemName;
            m_ItemIcon = _itemIcon;

            m_uiItemContainer.ChangeEvent += FTKUI.Instance.m_PopupMenu.UiPopupMenu_ChangeEvent;
        }
        /// <summary>
        /// Returns true and adopts the first child of the original parent whose icon has the same
        /// item ID; returns false if none does, e.g. after the last one was removed.
        /// </summary>
        public bool UpdateItemIcon()
        {
            foreach (Transform _child in m_ItemIconRoot)
            {
                uiItemIcon _icon = _child.GetComponent<uiItemIcon>();
                if (_icon.m_ItemName == m_ItemId)
                {
                    m_ItemIcon = _icon;
                    return true;
                }
            }
            return false;
        }
        public void Done()
        {
            m_uiItemContainer.ChangeEvent -= FTKUI.Instance.m_PopupMenu.UiPopupMenu_ChangeEvent;
        }
        public uiItemIcon ItemIcon { get { return m_ItemIcon; } }

    }


    /// <summary>
    /// Most actions use only index 0. The Give list is indexed by other characters in FTKHub order,
    /// as filled by ShowPlayerBackpack.
    /// </summary>
    public Dictionary<Action, List<uiPopupMenuButton>> m_Buttons;
    /// <summary>
    /// In single player this is always true. In multiplayer it is false unless the character is
    /// owned locally or waiting to respawn, and it gates equip, unequip, hide, sell and give.
    /// </summary>
    bool m_CanControl;

    public CharacterOverworld m_Cow;

    void Awake()
    {
        m_Buttons = new Dictionary<Action, List<uiPopupMenuButton>>();
        foreach (PopupButton _pb in m_Popups)
        {
            m_Buttons[_pb.m_Action] = new List<uiPopupMenuButton>();
            for (int _ix = 0; _ix < _pb.m_Count; _ix++)
            {
                uiPopupMenuButton _b = Instantiate(m_ButtonPrefab, m_DisplayRoot);
                _b.SetString(FTKHub.Localized<TextMenu>(_pb.m_DisplayName));

                Button _bb = (Button)_b.m_UnitySelectable;

                // A per-iteration copy, because the lambda would otherwise capture the shared loop
                // variable, and every button would report the final count.
                int _index = _ix;
                _bb.onClick.AddListener(() => { OnClick(_pb.m_Action, _index); });

                _b.m_RawImage.GetComponent<RectTransform>().sizeDelta = _pb.m_IconSize;


                m_Buttons[_pb.m_Action].Add(_b);
            }
        }

        // Everything starts hidden, including the prefab used as the template; Show activates only
        // the buttons it needs.
        m_ButtonPrefab.gameObject.SetActive(false);
        m_DisplayRoot.gameObject.SetActive(false);
        gameObject.SetActive(false);
        TurnOffAllButton();

        // Cancelling the input focus hides the menu the same way the Close button does.
        m_Cancel = Hide;
    }
    /// <summary>
    /// _giveIndex is the button's position within its action's list; only Give uses it.
    /// </summary>
    void OnClick(Action _a, int _giveIndex)
    {        
        switch (_a)
        {
            case Action.Use:
                ActionUse();
                break;
            case Action.Equip:
                ActionEquip();
                break;
            case Action.Unequip:
                ActionUnequip();
                break;
            case Action.Hide:
                ActionHide();
                break;
            case Action.Unhide:
                ActionUnhide();
                break;
            case Action.Sell:
                ActionSell();
                break;
            case Action.Give:
                ActionGive(_giveIndex);
                break;
            case Action.Buy:
                ActionBuy(false);
                break;
            case Action.BuyEquip:
                ActionBuy(true);
                break;
            case Action.Close:
                Hide();
                break;
        }
    }
    void ActionUse()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        // Repeats the check ShowPlayerBackpack used to enable the button, against the current
        // character state.
        if (_ii.m_ItemInfo.m_Useable && FTKItemName.FTKItem.Get(_ii.m_ItemName).CanUse(m_Cow, false))
        {
            if (FTKUI.Instance.m_PlayerInventory.gameObject.activeSelf)
            {
                FTKItemName.FTKItem _fi = FTKItemName.FTKItem.Get(_ii.m_ItemName);
                // For hex-picking and town teleport items, the menu and the open inventory are
                // closed before OnUse runs.
                if (_fi is FTKItemName.FTKPickHexItem || _fi is FTKItemName.townTeleport)
                {
                    Hide();
                    FTKUI.Instance.m_PlayerInventory.OnClose();
                }
            }
            FTKItemName.FTKItem.Get(_ii.m_ItemName).OnUse(m_Cow, _ii.GetContainerID());
        }
    }
    /// <summary>
    /// The menu stays open after equipping, so the container change event refreshes or hides it.
    /// </summary>
    void ActionEquip()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        FTK_itembase.ID _id = _ii.m_ItemName;
        if (PlayerInventory.CanForceEquip(_id))
        {
            m_Cow.ForceEquip(_id, false);
        }
        else
        {
            m_Cow.EquipItem(_id, false);
        }

        AudioManager.Instance.AudioEvent("Play_gui_ex_equip");
    }
    void ActionUnequip()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        FTK_itembase.ID _id = _ii.m_ItemName;
        m_Cow.UnequipItem(_id, true);

        AudioManager.Instance.AudioEvent("Play_gui_ex_unequip");
        Hide();
    }
    /// <summary>
    /// Hide and Unhide both toggle the same flag by object type; CanHide and CanUnhide decide which
    /// of the two buttons is enabled.
    /// </summary>
    void ActionHide()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        m_Cow.ToggleHideItem(_ii.m_ItemInfo.m_ObjectType);
        Hide();
    }
    void ActionUnhide()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        m_Cow.ToggleHideItem(_ii.m_ItemInfo.m_ObjectType);
        Hide();
    }

    /// <summary>
    /// For a stack of more than one, the inventory's backpack handler is detached during removal,
    /// and the same icon then just updates its count. A single item leaves the handler attached, so
    /// the backpack refreshes normally.
    /// </summary>
    void ActionSell()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        int _itemCount = _ii.GetItemCount();
        bool _resetSlot = false;



        if (_itemCount > 1)
        {
            _resetSlot = true;
            m_Cow.m_PlayerInventory.Get(_ii.GetContainerID()).ChangeEvent -= uiPlayerInventory.Instance.BackpackChangeEvent;
        }


        m_Cow.RemoveItem(_ii.GetContainerID(), _ii.m_ItemName);
        // The price is read after removal and is at least 1, so an item valued at 0 still pays 1
        // gold.
        int _sellValue = Mathf.Max(1, GetSellItemValue(_ii.m_ItemName));
        m_Cow.m_CharacterStats.ChangeGold(_sellValue);


        if (_resetSlot)
        {
            _ii.UpdateItemCount();
            m_Cow.m_PlayerInventory.Get(_ii.GetContainerID()).ChangeEvent += uiPlayerInventory.Instance.BackpackChangeEvent;
        }
    }
    /// <summary>
    /// The receiver is found by matching the clicked Give button's portrait texture to each
    /// character's portrait. With no match nothing happens, and an unlinked receiver gets a range
    /// dialog instead of the item.
    /// </summary>
    void ActionGive(int _giveIndex)
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;

        CharacterOverworld _receiver = null;
        foreach (CharacterOverworld _c in FTKHub.Instance.m_CharacterOverworlds)
        {
            if (_c.GetPortraitTexture() == m_Buttons[Action.Give][_giveIndex].m_RawImage.texture) { _receiver = _c; break; }
        }
        if (_receiver)
        {
            if (m_Cow.GetLinkedPlayers(false).Contains(_receiver))
            {
                int _itemCount = _ii.GetItemCount();
                bool _resetSlot = false;
                if (_itemCount > 1)
                {
                    _resetSlot = true;
                    m_Cow.m_PlayerInventory.Get(_ii.GetContainerID()).ChangeEvent -= uiPlayerInventory.Instance.BackpackChangeEvent;
                }

                m_Cow.RemoveItem(_ii.GetContainerID(), _ii.m_ItemName);
                _receiver.AddItemToBackpack(_ii.m_ItemName);

                if (_resetSlot)
                {
                    _ii.UpdateItemCount();
                    m_Cow.m_PlayerInventory.Get(_ii.GetContainerID()).ChangeEvent += uiPlayerInventory.Instance.BackpackChangeEvent;
                }
            }
            else
            {
                Hide();
                string _title = FTKHub.Localized<TextMenu>("STR_rangeTitle");
                string _msgBox1 = FTKHub.Localized<TextMenu>("STR_promptRange");
                string _msgBox2 = FTKHub.Localized<TextMenu>("STR_promptRange2");
                string _okay = FTKHub.Localized<TextMenu>("STR_buttonOK");
                uiSystemDialog.Instance.Show(_title, _msgBox1, _msgBox2, _okay);

            }
        }
    }
    /// <summary>
    /// The purchase itself is done by the buy menu on its current item. Only pipe items close the
    /// menu here; otherwise the change event refreshes or hides it.
    /// </summary>
    void ActionBuy(bool _equip)
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        if (_equip)
        {
            uiBuyMenuHud.Instance.BuyAndEquipCurrentItem();
        }
        else
        {
            uiBuyMenuHud.Instance.BuyCurrentItem();
        }

        if (FTK_itembase.IsPipeItem(_ii.m_ItemName))
        {
            Hide();
        }
    }

    /// <summary>
    /// The order matters: buttons are all turned off first, and m_LastItemIcon and m_Cow must be
    /// set before the Show* methods, because they read both.
    /// </summary>
    public void Show(Vector2 _spos, CharacterOverworld _cow, uiItemIcon _itemIcon)
    {
        // A controller click snaps the x position to m_ShopTarget or m_InventoryTarget instead of
        // following the mouse.
        bool _watchPosition = FTKInput.Instance.m_ControllerClicked;

        TurnOffAllButton();

        gameObject.SetActive(true);
        m_DisplayRoot.gameObject.SetActive(true);
        m_LastItemIcon = new LastItemIcon(_itemIcon);
        m_Cow = _cow;

        m_CanControl = true;
        if (GameLogic.Instance.IsMultiplayer())
            m_CanControl = (m_Cow.IsOwner || m_Cow.m_WaitForRespawn);


        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        float _xOffset;
        _xOffset = m_DisplayRoot.GetComponent<RectTransform>().sizeDelta.x;
        float _px = Input.mousePosition.x + _xOffset * 0.5f + m_BSOffset;
        // The y position is the icon's y lowered by half the height of its name text.
        float _py = _ii.transform.position.y - _ii.m_NameText.GetComponent<RectTransform>().sizeDelta.y * 0.5f;

        // Shop is chosen when the container is the buy menu itself, Equiped for a
        // uiInventory1ItemContainer, and Backpack for anything else; only Shop adds m_ShopYOffset.
        if (_ii.GetUIContainer() == uiBuyMenuHud.Instance)
        {
            m_MenuType = MenuType.Shop;
            _py += m_ShopYOffset;
            ShowBuyMenu();
            if (_watchPosition) _px = m_ShopTarget.transform.position.x;
        }
        else if (_ii.GetUIContainer() is uiInventory1ItemContainer)
        {
            m_MenuType = MenuType.Equiped;
            ShowPlayerEquiped();
            if (_watchPosition) _px = m_InventoryTarget.transform.position.x;
        }
        else
        {
            m_MenuType = MenuType.Backpack;
            ShowPlayerBackpack();
            if (_watchPosition) _px = m_InventoryTarget.transform.position.x;
        }
        ShowButton(Action.Close, true);

        m_DisplayRoot.transform.position = new Vector3(_px, _py, 0);

        FTKInput.Instance.SetFocus(this, null, true, null, false);
    }

    /// <summary>
    /// When the menu is inactive, this only releases the subscription. When active, it hides if the
    /// icon is gone, its count is 0, or a shop item can no longer be bought; otherwise it refreshes
    /// the buttons.
    /// </summary>
    void UiPopupMenu_ChangeEvent()
    {
        if (gameObject.activeInHierarchy)
        {
            if (m_LastItemIcon.UpdateItemIcon())
            {
                if (m_LastItemIcon.ItemIcon.GetItemCount() == 0)
                {
                    Hide();
                }
                else if (m_MenuType == MenuType.Shop)
                {
                    if (CanBuy(m_LastItemIcon.ItemIcon, m_Cow))
                    {
                        UpdateButtonInteractable();
                    }
                    else
                    {
                        Hide();
                    }
                }
                else
                {
                    UpdateButtonInteractable();
                    return;
                }
                return;
            }
            Hide();
            return;
        }
        MenuReset();
    }
    /// <summary>
    /// Safe to call repeatedly; it unsubscribes only when an item is tracked.
    /// </summary>
    void MenuReset()
    {
        if (m_LastItemIcon != null)
        {
            m_LastItemIcon.Done();
            m_LastItemIcon = null;
        }
    }
    public void Hide()
    {
        // Runs first, so the old container stops calling the change handler.
        MenuReset();        
        gameObject.SetActive(false);
        m_DisplayRoot.gameObject.SetActive(false);
        Close();
    }
    void TurnOffAllButton()
    {
        foreach (List<uiPopupMenuButton> _bs in m_Buttons.Values)
        {
            foreach (uiPopupMenuButton _b in _bs)
            {
                _b.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the first button of an action is used; the suffix is appended to its label and the
    /// texture is shown as its icon.
    /// </summary>
    void ShowButton(Action _a, bool _interactable, string _s = null, Texture _t = null)
    {
        m_Buttons[_a][0].Show(_interactable, _s, _t);
    }
    /// <summary>
    /// _buttonIndex must be below the Give entry's m_Count.
    /// </summary>
    void ShowButtonGive(int _buttonIndex, bool _interactable, Texture _t)
    {
        uiPopupMenuButton _c = m_Buttons[Action.Give][_buttonIndex];        
        _c.Show(_interactable, null, _t);
    }

    /// <summary>
    /// Pipe items offer only Buy and Equip; other items also offer plain Buy.
    /// </summary>
    void ShowBuyMenu()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        if (FTK_itembase.IsPipeItem(_ii.m_ItemName))
        {            
            ShowButton(Action.BuyEquip, CanBuyEquip(_ii));
        }
        else
        {
            ShowButton(Action.Buy, CanBuy(_ii, m_Cow));            
            ShowButton(Action.BuyEquip, CanBuyEquip(_ii));
        }
    }
    void ShowPlayerEquiped()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        ShowButton(Action.Unequip, m_CanControl);
        ShowButton(Action.Hide, m_CanControl && CanHide(_ii));
        ShowButton(Action.Unhide, m_CanControl && CanUnhide(_ii));
    }
    /// <summary>
    /// Sell shows its value after the label, e.g. " (12)" with the gold icon. Give buttons are
    /// assigned in FTKHub character order, skipping this character, which is the order ActionGive
    /// matches against by portrait.
    /// </summary>
    void ShowPlayerBackpack()
    {
        uiItemIcon _ii = m_LastItemIcon.ItemIcon;
        ShowButton(Action.Use, _ii.m_ItemInfo.m_Useable && FTKItemName.FTKItem.Get(_ii.m_ItemName).CanUse(m_Cow,false));
        ShowButton(Action.Equip, _ii.m_ItemInfo.m_Equippable && m_CanControl);
        if (CanSell(_ii))
        {
            ShowButton(Action.Sell, true, " ("+GetSellItemValue(_ii.m_ItemName)+")", m_GoldIcon);
        }
        else
        {
            ShowButton(Action.Sell, false);
        }
        List<CharacterOverworld> _linkToCows = m_Cow.GetLinkedPlayers(false);

        int _ix = 0;
        foreach (CharacterOverworld _c in FTKHub.Instance.m_CharacterOverworlds)
        {
            if (_c != m_Cow)
            {
                ShowButtonGive(_ix++,CanGive(_ii, _c, _linkToCows), _c.GetPortraitTexture());
            }
        }
    }
    /// <summary>
    /// Weapon stats take priority; any item not in that database is priced from the item database
    /// at the character's current point of interest.
    /// </summary>
    int GetSellItemValue(FTK_itembase.ID _item)
    {
        MiniHexInfo _poi = m_Cow.GetPOI();
        int _result;
        if (FTK_weaponStats2DB.GetDB().IsContain(_item))
        {
            _result = FTK_weaponStats2DB.Get(_item).GetSellValue(m_Cow, _poi);
        }
        else
        {
            _result = FTK_itemsDB.Get(_item).GetSellValue(m_Cow, _poi);
        }
        return _result;
    }
    /// <summary>
    /// Does nothing while the panel is hidden; otherwise it re-runs the button setup for the menu
    /// type chosen in Show.
    /// </summary>
    public void UpdateButtonInteractable()
    {
        if (!m_DisplayRoot.gameObject.activeInHierarchy)
            return;

        if (m_MenuType == MenuType.Shop)
        {
            ShowBuyMenu();
        }
        else if (m_MenuType == MenuType.Equiped)
        {
            ShowPlayerEquiped();
        }
        else
        {
            ShowPlayerBackpack();
        }
    }


    /// <summary>
    /// Never for the character itself or a town teleport item. Otherwise the menu must be
    /// controllable, the receiver linked, and movement not in its Pick A Hex state.
    /// </summary>
    bool CanGive(uiItemIcon itemIcon, CharacterOverworld _cow, List<CharacterOverworld> _linkToCows)
    {        
        if (_cow == m_Cow)
            return false;

        bool allow = (Movement.Instance.m_MovementFSM.ActiveStateName != "Pick A Hex" && _linkToCows.Contains(_cow) && m_CanControl);
        if (itemIcon.m_ItemInfo.m_ID == FTK_itembase.ID.townTeleport.ToString())
            allow = false;

        return allow;
    }

    /// <summary>
    /// Selling needs a point of interest with non-empty shop stock. A dungeon allows it only while
    /// its current encounter is the merchant, and a night market only at night. Quest-rarity items
    /// and items in the can't-sell list are refused; an item in neither database keeps rarity None
    /// and can be sold.
    /// </summary>
    bool CanSell(uiItemIcon itemIcon)
    {
        bool _allow = false;

        if (m_Cow.m_HexLand.m_POI)
        {
            MiniHexInfo _poi = m_Cow.m_HexLand.m_POI;
            if (_poi.m_ShopItemStockCurrent != null && !_poi.m_ShopItemStockCurrent.IsEmpty())
            {
                bool _allowNight = true;
                if (_poi is MiniHexDungeon)
                {
                    MiniHexDungeon _md = (MiniHexDungeon)_poi;
                    if (_md.m_CurrentDungeonMiniEncounter != FTK_dungeonMiniEncounter.ID.DungeonMerchant)
                        _allowNight = false;
                }
                if (_poi is MiniHexUtility)
                {
                    MiniHexUtility _mu = (MiniHexUtility)_poi;
                    if (_mu.m_ID == FTK_utility.ID.NightMarket)
                    {
                        _allowNight = FTKHub.Instance.m_TimeOfDayProperties.IsItNight();
                    }
                }

                if (_allowNight)
                {
                    FTK_itemRarityLevel.ID _rarity = FTK_itemRarityLevel.ID.None;
                    if (FTK_itemsDB.GetDB().IsContain(itemIcon.m_ItemName))
                    {
                        _rarity = FTK_itemsDB.GetDB().GetEntry(itemIcon.m_ItemName).m_ItemRarity;
                    }
                    else if (FTK_weaponStats2DB.GetDB().IsContain(itemIcon.m_ItemName))
                    {
                        _rarity = FTK_weaponStats2DB.GetDB().GetEntry(itemIcon.m_ItemName).m_ItemRarity;
                    }
                    if (_rarity != FTK_itemRarityLevel.ID.quest && !GameLogic.Instance.m_CantSellOrDiscardItems.Contains(itemIcon.m_ItemName))
                        _allow = m_CanControl;
                }
            }
        }
        return _allow;
    }

    /// <summary>
    /// Only armor and helmets qualify; CanUnhide is the mirror image, so at most one of the two is
    /// true.
    /// </summary>
    bool CanHide(uiItemIcon itemIcon)
    {
        if ((itemIcon.m_ItemInfo.m_ObjectType == FTK_itembase.ObjectType.armor && !m_Cow.m_HideArmor) || ((itemIcon.m_ItemInfo.m_ObjectType == FTK_itembase.ObjectType.helmet) && !m_Cow.m_HideHelmet))
        {
            return true;
        }
        return false;
    }
    bool CanUnhide(uiItemIcon itemIcon)
    {
        if ((itemIcon.m_ItemInfo.m_ObjectType == FTK_itembase.ObjectType.armor && m_Cow.m_HideArmor) || (itemIcon.m_ItemInfo.m_ObjectType == FTK_itembase.ObjectType.helmet && m_Cow.m_HideHelmet))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when the character can afford the shop price and the shop has at least one in stock for
    /// that character.
    /// </summary>
    public bool CanBuy(uiItemIcon itemIcon, CharacterOverworld _cow)
    {
        int _cost = uiBuyMenuHud.Instance.GetShopItemCost(itemIcon.m_ItemName);
        int _shopStock = uiBuyMenuHud.Instance.GetItemCountInStock(itemIcon.m_ItemName,_cow);
        bool _buy = _cow.m_CharacterStats.CanAfford(_cost) && _shopStock > 0;
        return _buy;
    }
    /// <summary>
    /// Needs CanBuy plus either a pipe item or an equippable one.
    /// </summary>
    bool CanBuyEquip(uiItemIcon itemIcon)
    {
        return CanBuy(itemIcon,m_Cow) && (FTK_itembase.IsPipeItem(FTK_itembase.GetEnum(itemIcon.m_ItemInfo.m_ID)) || itemIcon.m_ItemInfo.m_Equippable);
    }

    /// <summary>
    /// A click that reaches the menu object itself closes the menu.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Hide();
    }

    /// <summary>
    /// Backpack and Equiped count as one group, so asking about either is true for both; any other
    /// value means Shop.
    /// </summary>
    public bool IsShowing(MenuType _mt)
    {
        if (_mt == MenuType.Backpack || _mt == MenuType.Equiped)
        {
            return m_DisplayRoot.gameObject.activeInHierarchy && (m_MenuType == MenuType.Backpack || m_MenuType == MenuType.Equiped);
        }
        else
        {
            return m_DisplayRoot.gameObject.activeInHierarchy && m_MenuType == MenuType.Shop;
        }
    }
}
