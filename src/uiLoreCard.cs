/*
 * Displays one lore entry in the store in one of three states: unlocked, revealed but not bought,
 * or unknown. Show chooses the state from the item's unlock and reveal flags. Selecting a card
 * deselects the store's previous selection and records itself as m_LastSelected, which drives the
 * store's scrolling. It then fills the category description and item display. Clicking a revealed,
 * unbought card opens the confirm dialog, whose yes choice calls CommitToLorePurchase.
 */
using StartGameFE;
using UnityEngine;
using UnityEngine.UI;

public class uiLoreCard : uiFTKButton
{
	private StartGameFE.uiLoreStore m_Owner;

	public Image m_LoreImage;

	public RectTransform m_Highlight;

	public RectTransform m_BackerBought;

	public RectTransform m_BackerNotBought;

	public Image m_LockedImage;

	public RectTransform m_NewTextRoot;

	public RectTransform m_NewHighlight;

	public RectTransform m_CostRoot;

	public Text m_CostDisplay;

	public Image m_CostImage;

	public string m_CardTitle;

	public bool m_Selected;

	[System.NonSerialized]
	public GridEditor.FTK_loreItem m_LoreItem;

	/// <summary>
	/// Called again by uiLoreStore.Refresh, so the card is redrawn from its item's current state
	/// each time.
	/// </summary>
	public void Show(GridEditor.FTK_loreItem _li, StartGameFE.uiLoreStore _store)
	{
		m_LoreItem = _li;
		m_Owner = _store;
		m_CostDisplay.text = m_LoreItem.GetLoreCost().ToString();
		m_LoreImage.sprite = m_LoreItem.m_Render;
		// Entries of stage -1 have no stage and show the first stage's lock.
		m_LockedImage.sprite = FTKUI.Instance.m_LoreLockIcons[Mathf.Max(0, m_LoreItem.m_UnlockStageIndex)];
		if (_li.IsUnlock())
		{
			ShowUnlock();
		}
		else if (_li.IsReveal())
		{
			ShowReveal();
		}
		else
		{
			ShowUnknown();
		}
	}

	private void ShowUnlock()
	{
		ShowNew(false);
		m_CostRoot.gameObject.SetActive(false);
		m_LockedImage.gameObject.SetActive(false);
		m_LoreImage.gameObject.SetActive(true);
		m_BackerBought.gameObject.SetActive(true);
		m_BackerNotBought.gameObject.SetActive(false);
		m_LoreImage.material = null;
		m_LoreImage.sprite = m_LoreItem.m_Render;
	}

	private void ShowReveal()
	{
		m_CostRoot.gameObject.SetActive(true);
		m_LockedImage.gameObject.SetActive(false);
		m_LoreImage.gameObject.SetActive(true);
		m_BackerBought.gameObject.SetActive(false);
		m_BackerNotBought.gameObject.SetActive(true);
		m_LoreImage.material = null;
		m_LoreImage.sprite = m_LoreItem.m_Render;
		// The cost tag sprite marks whether the current lore total covers this item's cost.
		if (m_LoreItem.CanAfford())
		{
			m_CostImage.sprite = m_Owner.m_LoreTagValue;
		}
		else
		{
			m_CostImage.sprite = m_Owner.m_LoreTagCantAfford;
		}
	}

	private void ShowUnknown()
	{
		ShowNew(false);
		m_CostRoot.gameObject.SetActive(false);
		m_LockedImage.gameObject.SetActive(true);
		m_LoreImage.gameObject.SetActive(false);
		m_BackerBought.gameObject.SetActive(false);
		m_BackerNotBought.gameObject.SetActive(true);
		m_LoreImage.material = null;
		m_LoreImage.sprite = m_LoreItem.m_Render;
	}

	private void ShowNew(bool _state)
	{
		m_NewTextRoot.gameObject.SetActive(_state);
		m_NewHighlight.gameObject.SetActive(_state);
	}

	public void ShowCanAfford()
	{
	}

	public override void Select()
	{
		base.Select();
		// Keeps the highlight on one card by deselecting the store's previous selection first.
		if ((bool)m_Owner.m_LastSelected && m_Owner.m_LastSelected.m_Selected)
		{
			m_Owner.m_LastSelected.Deselect();
		}
		m_Selected = true;
		m_Owner.m_LastSelected = this;
		m_Owner.ShowCategoryDescription(this);
		m_Highlight.gameObject.SetActive(true);
		m_Owner.m_ItemDisplay.ShowLoreEntry(this);
	}

	public override void Deselect()
	{
		base.Deselect();
		m_Selected = false;
		m_Highlight.gameObject.SetActive(false);
	}

	public void OnClick()
	{
		// Unlocked and unknown cards ignore clicks.
		if (m_LoreItem.IsReveal() && !m_LoreItem.IsUnlock())
		{
			if (m_LoreItem.CanAfford())
			{
				m_Owner.m_ConfirmHud.InitializeLoreSpend(this);
			}
			else
			{
				m_Owner.m_ConfirmHud.InitializeLoreCantAfford(this);
			}
		}
	}

	public void CommitToLorePurchase()
	{
		// Unlock runs before the store refresh so this card redraws as bought. The lore total
		// drops by the item's cost and the unlock statistic rises by one.
		m_LoreItem.Unlock();
		LorePersistence.Instance.SetLore(LorePersistence.Instance.GetLore() - m_LoreItem.GetLoreCost());
		StatsAchievements.StatsAchievements.TryPlayerStatisticAddValue(GridEditor.FTK_statistic.ID.STAT_LORE_ENTRIES_UNLOCKED, 1);
		m_Owner.Refresh();
	}
}
