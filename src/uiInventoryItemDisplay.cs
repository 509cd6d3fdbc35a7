using System;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item card beside a list: a lore entry's title, picture and text, the text once unlocked.
/// </summary>
public class uiInventoryItemDisplay : MonoBehaviour
{
    public Text m_Title;

    public Text m_Description;

    public Image m_Image;

    public void ShowLoreEntry(uiLoreCard _card)
    {
        FTK_loreItem item = _card.m_LoreItem;
        bool known = item.IsUnlock() || item.IsReveal();
        _card.m_CardTitle = item.m_DisplayName;
        gameObject.SetActive(true);
        m_Title.text = known ? item.m_DisplayName : FTKHub.Localized<Google2u.TextMenu>("STR_hidden");
        m_Description.text = item.IsUnlock() ? item.m_Description : string.Empty;
        m_Image.sprite = item.m_Render;
        m_Image.gameObject.SetActive(known);
    }

    Action m_OnClose;

    /// <summary>
    /// The item's card: its name and picture, and its price when shown in a shop.
    /// </summary>
    public void Show(FTK_itembase.ID _item, Transform _anchor, CharacterOverworld _cow, uiItemDetail.Mode _mode, CharacterOverworld _compareCow, bool _showCost, int _cost, Action _onClose, bool _immediate)
    {
        m_OnClose = _onClose;
        gameObject.SetActive(true);
        m_Title.text = FTKHub.Instance.GetItemDisplayName(_item);
        m_Description.text = _showCost ? _cost.ToString() : string.Empty;
        m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_item];
        m_Image.gameObject.SetActive(true);
    }

    public void Close(uiItemDetail.Mode _mode)
    {
        gameObject.SetActive(false);
        Action onClose = m_OnClose;
        m_OnClose = null;
        onClose?.Invoke();
    }

    public void CloseImmediately(bool _animate)
    {
        gameObject.SetActive(false);
    }
}
