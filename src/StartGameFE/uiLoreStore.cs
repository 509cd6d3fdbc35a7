/*
 * Builds the lore store screen. On Show it reads lore categories and items from their databases,
 * filters and orders the items, and merges categories that share a sort priority into one row
 * group. It then creates a row per group and a card per item, and wires gamepad navigation between
 * the cards. Cards call back into the store when selected or bought, and Refresh redraws them all
 * against the current lore total. Each frame, Update watches m_LastSelected, which cards set on
 * selection; after it changes, Update scrolls the content for about two seconds so the chosen card
 * comes into view. OnClose destroys the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StartGameFE
{
	public class uiLoreStore : uiScreen
	{
		public Sprite m_LoreTagCantAfford;

		public Sprite m_LoreTagValue;

		public Material m_UnpurchasedMaterial;

		public uiLoreConfirm m_ConfirmHud;

		public RectTransform m_ItemDisplayTarget;

		[HideInInspector]
		public uiInventoryItemDisplay m_ItemDisplay;

		public Text m_CategoryDescription;

		/// <summary>
		/// Every card created by the last Show, in creation order; Refresh and first-card selection
		/// walk it. It is cleared at the start of Show because OnClose destroys the card objects.
		/// </summary>
		private List<uiLoreCard> m_AllCards = new List<uiLoreCard>();

		[HideInInspector]
		public uiLoreCard m_LastSelected;

		public GameObject m_RowPrefab;

		public GameObject m_CardPrefab;

		public Transform m_LoreRoot;

		/// <summary>
		/// Cards per grid row, read from the row prefab's GridLayoutGroup constraint. Navigation
		/// treats a logical row as full when it holds this many cards.
		/// </summary>
		private int m_ColumnCount;

		public Text m_LoreTotal;

		/// <summary>
		/// The card the scroll logic last reacted to; Update compares it with m_LastSelected to
		/// detect a new selection.
		/// </summary>
		private uiLoreCard m_SelectedCard;

		public ScrollRect m_ScrollRect;

		public float m_ScrollRate = 8f;

		private float m_ScrollTimer;

		/// <summary>
		/// Scroll step run every frame while m_ScrollTimer is positive; Update chooses it when the
		/// selection changes.
		/// </summary>
		private Action m_ScrollAction;

		private void Awake()
		{
			m_ColumnCount = m_RowPrefab.GetComponent<GridLayoutGroup>().constraintCount;
		}

		public override void Show()
		{
			m_ColumnCount = m_RowPrefab.GetComponent<GridLayoutGroup>().constraintCount;
			// The item display is created once and kept across Show calls; cards push the selected
			// entry into it.
			if (m_ItemDisplay == null)
			{
				m_ItemDisplay = Object.Instantiate(FTKUI.Instance.m_ItemCardDisplay);
				m_ItemDisplay.transform.SetParent(m_ItemDisplayTarget);
				m_ItemDisplay.transform.localPosition = Vector3.zero;
				m_ItemDisplay.transform.localScale = Vector3.one;
			}
			// Clears the new-lore marker in PlayerPrefs once the store has been opened.
			PlayerPrefs.SetInt(MainScreen.NEW_LORE, 0);
			m_LoreTotal.text = LorePersistence.Instance.GetLore().ToString();
			m_AllCards.Clear();
			m_ConfirmHud.gameObject.SetActive(false);
			List<FTK_loreCategory> categories = new List<FTK_loreCategory>(FTK_loreCategoryDB.GetDB().m_Array);
			categories = categories.OrderBy((FTK_loreCategory a) => a.m_SortPriority).ToList();
			// Groups the priority-ordered categories by sort priority; categories that share a
			// priority become one row group.
			Dictionary<int, List<FTK_loreCategory>> categoriesByPriority = new Dictionary<int, List<FTK_loreCategory>>();
			foreach (FTK_loreCategory category in categories)
			{
				if (!categoriesByPriority.ContainsKey(category.m_SortPriority))
				{
					categoriesByPriority[category.m_SortPriority] = new List<FTK_loreCategory>();
				}
				categoriesByPriority[category.m_SortPriority].Add(category);
			}
			Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> itemsByCategory = new Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>>();
			// key survives across priority groups and names the row that the current group's items
			// go into.
			FTK_loreCategory.ID key = FTK_loreCategory.ID.None;
			foreach (List<FTK_loreCategory> mergedCategories in categoriesByPriority.Values)
			{
				// Counts the group's items before the ignore, cloud and DLC filters, so the first
				// category with any items owns the row key even if all of them are later filtered
				// out. Example: A and B at priority 1, C at priority 2, with A empty, gives rows B
				// and C. If A had items, B's items would join A's row.
				int itemCount = 0;
				foreach (FTK_loreCategory category in mergedCategories)
				{
					List<FTK_loreItem> stagedItems = new List<FTK_loreItem>();
					// Gathers items for stages 0 to 3 in turn. The stable sort by cost below
					// reorders them, so stage order only breaks ties between equal costs.
					for (int i = 0; i <= 3; i++)
					{
						foreach (FTK_loreItem loreItem in FTK_loreItemDB.GetDB().m_Array)
						{
							if (loreItem.m_Category.ToString() == category.m_ID && loreItem.m_UnlockStageIndex == i)
							{
								stagedItems.Add(loreItem);
							}
						}
					}
					stagedItems = stagedItems.OrderBy((FTK_loreItem o) => o.m_LoreCost).ToList();
					// Items with stage index -1 come after all staged items, sorted by cost among
					// themselves.
					List<FTK_loreItem> unstagedItems = new List<FTK_loreItem>();
					foreach (FTK_loreItem loreItem in FTK_loreItemDB.GetDB().m_Array)
					{
						if (loreItem.m_Category.ToString() == category.m_ID && loreItem.m_UnlockStageIndex == -1)
						{
							unstagedItems.Add(loreItem);
						}
					}
					unstagedItems = unstagedItems.OrderBy((FTK_loreItem o) => o.m_LoreCost).ToList();
					List<FTK_loreItem> items = new List<FTK_loreItem>(stagedItems);
					items.AddRange(unstagedItems);
					if (items.Count > 0)
					{
						if (itemCount == 0)
						{
							key = FTK_loreCategory.GetEnum(category.m_ID);
							itemsByCategory.Add(key, new List<FTK_loreItem.ID>());
						}
						foreach (FTK_loreItem item3 in items)
						{
							// Skips items flagged ignore, cloud-checked items that are neither
							// cloud-available nor already unlocked, and DLC items whose DLC is not
							// purchased unless that DLC is optional.
							if (item3.m_Ignore)
							{
								continue;
							}
							if (item3.m_IsCheckCloud && !item3.IsCloudAvailable() && !item3.IsUnlock())
							{
								continue;
							}
							if (item3.m_DLC != FTK_dlc.ID.None)
							{
								FTK_dlc fTK_dlc = FTK_dlcDB.Get(item3.m_DLC);
								if (!item3.m_OptionalDLC && !fTK_dlc.IsPurchased())
								{
									continue;
								}
							}
							itemsByCategory[key].Add(FTK_loreItem.GetEnum(item3.m_ID));
						}
					}
					itemCount += items.Count;
				}
			}
			CreateItemCardsWithNavigation(itemsByCategory);
			FTKInput.Instance.SetFocus(this, null, true, uiStartGame.Instance.ShowStartPage, false);
			// With any cards, the first one is selected so the highlight, category description and
			// item display are filled as soon as the screen opens.
			if (m_AllCards.Count > 0)
			{
				m_AllCards[0].Select();
				FTKInput.SetSelected(m_AllCards[0].GetComponent<FTKSelectable>());
			}
			m_Cancel = Close;
		}

		/// <summary>
		/// Creates one row object per category key and one card per item, then links navigation. A
		/// logical row holds m_ColumnCount cards: a category's cards wrap over several logical
		/// rows, and each category starts a new one. Left/right links chain cards only within a
		/// logical row. Up/down pairs a card with the same column of the previous logical row. A
		/// card with nothing directly above links up to the previous row's last card, which takes
		/// it as its down target only if it has none yet.
		/// </summary>
		private void CreateItemCardsWithNavigation(Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> _items)
		{
			// previousRow holds the previous grid row and currentRow the row being filled, so up and
			// down links can pair columns across rows, also across category breaks.
			List<Transform> previousRow = new List<Transform>();
			List<Transform> currentRow = new List<Transform>();
			Transform previousItem = null;
			foreach (FTK_loreCategory.ID key in _items.Keys)
			{
				GameObject row = Object.Instantiate(m_RowPrefab);
				row.transform.SetParent(m_LoreRoot, false);
				string text = FTKHub.Localized<Google2u.TextMisc>(FTK_loreCategoryDB.Get(key).m_DisplayName);
				row.GetComponentInChildren<Text>().text = text;
				foreach (FTK_loreItem.ID item in _items[key])
				{
					GameObject card = Object.Instantiate(m_CardPrefab);
					m_AllCards.Add(card.GetComponent<uiLoreCard>());
					currentRow.Add(card.transform);
					card.transform.SetParent(row.transform, false);
					card.GetComponent<uiLoreCard>().Show(FTK_loreItemDB.Get(item), this);
					uiItemIcon.SetNavigatePairLeftRight(previousItem, card.transform);
					previousItem = card.transform;
					int index = currentRow.Count - 1;
					if (currentRow.Count <= previousRow.Count)
					{
						uiItemIcon.SetNavigatePairUpDown(previousRow[index], currentRow[index]);
					}
					else if (currentRow.Count > previousRow.Count)
					{
						if (previousRow.Count > 0)
						{
							Transform previousRowEnd = previousRow[previousRow.Count - 1];
							uiItemIcon.SetNavigate(currentRow[index], uiItemIcon.NavDir.up, previousRowEnd);
							if (previousRowEnd.GetComponent<Selectable>().navigation.selectOnDown == null)
							{
								uiItemIcon.SetNavigate(previousRowEnd, uiItemIcon.NavDir.down, currentRow[index]);
							}
						}
						else
						{
							// In the very first row a card has nothing above it.
							uiItemIcon.SetNavigatePairUpDown(null, currentRow[index]);
						}
					}
					// A full row becomes the previous row, and the next card starts a fresh
					// left/right chain.
					if (currentRow.Count == m_ColumnCount)
					{
						previousItem = null;
						previousRow = new List<Transform>(currentRow);
						currentRow.Clear();
					}
				}
				if (currentRow.Count > 0)
				{
					// When a category ends on a short row, the previous row's cards, from its last
					// one down to the current row's last column, all pair with the current row's
					// last card. Example with 4 columns and 2 cards left: previousRow[3], [2] and
					// [1] are paired with currentRow[1] in that order, ending with its own column.
					if (currentRow.Count < previousRow.Count)
					{
						for (int i = previousRow.Count - 1; i >= currentRow.Count - 1; i--)
						{
							uiItemIcon.SetNavigatePairUpDown(previousRow[i], currentRow[currentRow.Count - 1]);
						}
					}
					previousRow = new List<Transform>(currentRow);
					currentRow.Clear();
				}
				// Left/right chains never cross a category break.
				previousItem = null;
			}
		}

		/// <summary>
		/// Builds the same rows and cards as CreateItemCardsWithNavigation without linking any
		/// navigation.
		/// </summary>
		private void CreateItemCards(Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> _items)
		{
			foreach (FTK_loreCategory.ID key in _items.Keys)
			{
				GameObject row = Object.Instantiate(m_RowPrefab);
				row.transform.SetParent(m_LoreRoot, false);
				string text = FTKHub.Localized<Google2u.TextMisc>(FTK_loreCategoryDB.Get(key).m_DisplayName);
				row.GetComponentInChildren<Text>().text = text;
				foreach (FTK_loreItem.ID item in _items[key])
				{
					GameObject card = Object.Instantiate(m_CardPrefab);
					m_AllCards.Add(card.GetComponent<uiLoreCard>());
					card.transform.SetParent(row.transform, false);
					card.GetComponent<uiLoreCard>().Show(FTK_loreItemDB.Get(item), this);
				}
			}
		}

		/// <summary>
		/// Shows the current lore total, then re-shows every card against its own lore item so
		/// unlock, reveal and affordability states follow it.
		/// </summary>
		public void Refresh()
		{
			m_LoreTotal.text = LorePersistence.Instance.GetLore().ToString();
			foreach (uiLoreCard allCard in m_AllCards)
			{
				allCard.Show(allCard.m_LoreItem, this);
			}
		}

		public override void OnClose()
		{
			// Destroying each category row under m_LoreRoot also destroys its cards.
			foreach (Transform child in m_LoreRoot)
			{
				Object.Destroy(child.gameObject);
			}
			base.OnClose();
		}

		public void ShowCategoryDescription(uiLoreCard _loreCard)
		{
			// Looks up the selected card's category and shows its localized description.
			string descriptionKey = FTK_loreCategoryDB.GetDB().GetEntry(_loreCard.m_LoreItem.m_Category).m_CategoryDescription;
			m_CategoryDescription.text = FTKHub.Localized<Google2u.TextLoreStore>(descriptionKey);
		}

		protected override void Update()
		{
			base.Update();
			// m_LastSelected is set by uiLoreCard.Select; a change restarts the scroll timer and
			// picks the scroll step.
			if (m_SelectedCard != m_LastSelected)
			{
				m_ScrollTimer = 1f;
				// Cards near the start of the first category row scroll the content back to its
				// top; any other card is kept inside the scroll view.
				if (m_LastSelected.transform.parent.GetSiblingIndex() == 0 && m_LastSelected.transform.GetSiblingIndex() < m_ColumnCount + 2)
				{
					m_ScrollAction = ScrollFirstRow;
				}
				else
				{
					m_ScrollAction = delegate
					{
						CheckItemInScrollRect(m_LastSelected.transform, m_ScrollRect, m_SelectableParent);
					};
				}
				m_SelectedCard = m_LastSelected;
				// The chosen step then runs each frame until two seconds of frame time have
				// passed.
				m_ScrollTimer = 2f;
			}
			if (m_ScrollTimer > 0f)
			{
				m_ScrollTimer -= Time.deltaTime;
				m_ScrollAction();
			}
		}

		private void ScrollFirstRow()
		{
			Vector3 localPosition = m_SelectableParent.transform.localPosition;
			// Eases the local y toward 0 by the fraction m_ScrollRate × deltaTime of the remaining
			// distance. At y = 100, rate 8 and a 0.02 s frame, y moves by 16 to 84.
			localPosition.y += (0f - localPosition.y) * m_ScrollRate * Time.deltaTime;
			m_SelectableParent.transform.localPosition = localPosition;
		}

		/// <summary>
		/// Compares screen rectangles of the scroll view and the item, and moves the content root
		/// vertically by a part of the overshoot each frame. Example: item bottom 50 below the view
		/// bottom, rate 8, 0.02 s frame, and the content rises by 8. Nothing moves when the item
		/// already fits.
		/// </summary>
		private void CheckItemInScrollRect(Transform _itemTrans, ScrollRect _scrollRect, Transform _contentRoot)
		{
			Canvas canvas = FTKUI.Instance.m_MainCanvas.GetComponent<Canvas>();
			Rect viewRect = FTKUtil.GetScreenRect(_scrollRect.GetComponent<RectTransform>(), canvas, false);
			Rect itemRect = FTKUtil.GetScreenRect(_itemTrans.GetComponent<RectTransform>(), canvas, true);
			if (itemRect.yMin < viewRect.yMin)
			{
				Vector3 position = _contentRoot.position;
				position.y += (viewRect.yMin - itemRect.yMin) * m_ScrollRate * Time.deltaTime;
				_contentRoot.position = position;
			}
			else if (itemRect.yMax > viewRect.yMax)
			{
				Vector3 position = _contentRoot.position;
				position.y -= (itemRect.yMax - viewRect.yMax) * m_ScrollRate * Time.deltaTime;
				_contentRoot.position = position;
			}
		}
	}
}
