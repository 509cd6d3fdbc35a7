using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StartGameFE
{
	/// <summary>
	/// Lore store screen; builds a row per category with cards laid out in a grid and wires pad
	/// navigation between them.
	/// </summary>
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

		private List<uiLoreCard> m_AllCards = new List<uiLoreCard>();

		[HideInInspector]
		public uiLoreCard m_LastSelected;

		public GameObject m_RowPrefab;

		public GameObject m_CardPrefab;

		public Transform m_LoreRoot;

		private int m_ColumnCount;

		public Text m_LoreTotal;

		private uiLoreCard m_SelectedCard;

		public ScrollRect m_ScrollRect;

		public float m_ScrollRate = 8f;

		private float m_ScrollTimer;

		private Action m_ScrollAction;

		private void Awake()
		{
			m_ColumnCount = m_RowPrefab.GetComponent<GridLayoutGroup>().constraintCount;
		}

		public override void Show()
		{
			m_ColumnCount = m_RowPrefab.GetComponent<GridLayoutGroup>().constraintCount;
			if (m_ItemDisplay == null)
			{
				m_ItemDisplay = Object.Instantiate(FTKUI.Instance.m_ItemCardDisplay);
				((Component)m_ItemDisplay).transform.SetParent(m_ItemDisplayTarget);
				((Component)m_ItemDisplay).transform.localPosition = Vector3.zero;
				((Component)m_ItemDisplay).transform.localScale = Vector3.one;
			}
			// Opening the store clears the new lore flag for the main screen.
			PlayerPrefs.SetInt(MainScreen.NEW_LORE, 0);
			m_LoreTotal.text = LorePersistence.Instance.GetLore().ToString();
			m_AllCards.Clear();
			((Component)m_ConfirmHud).gameObject.SetActive(false);
			// Categories sharing a sort priority are merged; the first one that has any items
			// names the row and the rest add their items to it.
			List<FTK_loreCategory> list = new List<FTK_loreCategory>(FTK_loreCategoryDB.GetDB().m_Array);
			list = list.OrderBy((FTK_loreCategory a) => a.m_SortPriority).ToList();
			Dictionary<int, List<FTK_loreCategory>> dictionary = new Dictionary<int, List<FTK_loreCategory>>();
			foreach (FTK_loreCategory item in list)
			{
				if (!dictionary.ContainsKey(item.m_SortPriority))
				{
					dictionary[item.m_SortPriority] = new List<FTK_loreCategory>();
				}
				dictionary[item.m_SortPriority].Add(item);
			}
			Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> dictionary2 = new Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>>();
			FTK_loreCategory.ID key = FTK_loreCategory.ID.None;
			foreach (List<FTK_loreCategory> value in dictionary.Values)
			{
				int num = 0;
				foreach (FTK_loreCategory item2 in value)
				{
					List<FTK_loreItem> list2 = new List<FTK_loreItem>();
					// Stages 0 to 3 are gathered first, then items with stage -1 are appended
					// after them.
					for (int i = 0; i <= 3; i++)
					{
						FTK_loreItem[] array = FTK_loreItemDB.GetDB().m_Array;
						foreach (FTK_loreItem fTK_loreItem in array)
						{
							if (fTK_loreItem.m_Category.ToString() == item2.m_ID && fTK_loreItem.m_UnlockStageIndex == i)
							{
								list2.Add(fTK_loreItem);
							}
						}
					}
					// OrderBy is stable, so equal costs keep stage order.
					list2 = list2.OrderBy((FTK_loreItem o) => o.m_LoreCost).ToList();
					List<FTK_loreItem> list3 = new List<FTK_loreItem>();
					FTK_loreItem[] array2 = FTK_loreItemDB.GetDB().m_Array;
					foreach (FTK_loreItem fTK_loreItem2 in array2)
					{
						if (fTK_loreItem2.m_Category.ToString() == item2.m_ID && fTK_loreItem2.m_UnlockStageIndex == -1)
						{
							list3.Add(fTK_loreItem2);
						}
					}
					list3 = list3.OrderBy((FTK_loreItem o) => o.m_LoreCost).ToList();
					List<FTK_loreItem> list4 = new List<FTK_loreItem>(list2);
					list4.AddRange(list3);
					if (list4.Count > 0)
					{
						if (num == 0)
						{
							key = FTK_loreCategory.GetEnum(item2.m_ID);
							dictionary2.Add(key, new List<FTK_loreItem.ID>());
						}
						foreach (FTK_loreItem item3 in list4)
						{
							if (item3.m_Ignore)
							{
								continue;
							}
							// Cloud gated items stay listed once unlocked even when the cloud is
							// unavailable.
							if (item3.m_IsCheckCloud && !item3.IsCloudAvailable() && !item3.IsUnlock())
							{
								continue;
							}
							if (item3.m_DLC != FTK_dlc.ID.None)
							{
								FTK_dlc fTK_dlc = FTK_dlcDB.Get(item3.m_DLC);
								// Optional DLC items are listed without a purchase; required ones
								// only when owned.
								if (!item3.m_OptionalDLC && !fTK_dlc.IsPurchased())
								{
									continue;
								}
							}
							dictionary2[key].Add(FTK_loreItem.GetEnum(item3.m_ID));
						}
					}
					num += list4.Count;
				}
			}
			CreateItemCardsWithNavigation(dictionary2);
			FTKInput.Instance.SetFocus(this, null, true, uiStartGame.Instance.ShowStartPage, false);
			if (m_AllCards.Count > 0)
			{
				m_AllCards[0].Select();
				FTKInput.SetSelected(((Component)m_AllCards[0]).GetComponent<FTKSelectable>());
			}
			m_Cancel = Close;
		}

		private void CreateItemCardsWithNavigation(Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> _items)
		{
			// list holds the previous grid row and list2 the row being filled, so up and down
			// links can pair columns across rows, also across category breaks.
			List<Transform> list = new List<Transform>();
			List<Transform> list2 = new List<Transform>();
			Transform previousItem = null;
			foreach (FTK_loreCategory.ID key in _items.Keys)
			{
				GameObject obj = Object.Instantiate(m_RowPrefab);
				obj.transform.SetParent(m_LoreRoot, false);
				string text = FTKHub.Localized<Google2u.TextMisc>(FTK_loreCategoryDB.Get(key).m_DisplayName);
				obj.GetComponentInChildren<Text>().text = text;
				foreach (FTK_loreItem.ID item2 in _items[key])
				{
					GameObject obj2 = Object.Instantiate(m_CardPrefab);
					m_AllCards.Add(obj2.GetComponent<uiLoreCard>());
					list2.Add(obj2.transform);
					obj2.transform.SetParent(obj.transform, false);
					obj2.GetComponent<uiLoreCard>().Show(FTK_loreItemDB.Get(item2), this);
					uiItemIcon.SetNavigatePairLeftRight(previousItem, obj2.transform);
					previousItem = obj2.transform;
					int index = list2.Count - 1;
					if (list2.Count <= list.Count)
					{
						uiItemIcon.SetNavigatePairUpDown(list[index], list2[index]);
					}
					else if (list2.Count > list.Count)
					{
						if (list.Count > 0)
						{
							Transform transform = list[list.Count - 1];
							uiItemIcon.SetNavigate(list2[index], uiItemIcon.NavDir.up, transform);
							if ((Object)((Component)transform).GetComponent<Selectable>().navigation.selectOnDown == (Object)null)
							{
								uiItemIcon.SetNavigate(transform, uiItemIcon.NavDir.down, list2[index]);
							}
						}
						else
						{
							uiItemIcon.SetNavigatePairUpDown(null, list2[index]);
						}
					}
					// A full row becomes the previous row and left right chaining restarts, so
					// rows do not wrap sideways.
					if (list2.Count == m_ColumnCount)
					{
						previousItem = null;
						list = new List<Transform>(list2);
						list2.Clear();
					}
				}
				if (list2.Count > 0)
				{
					// With a short last row, previous row cards from the last column back to one
					// before the new row's end point down to the new row's last card.
					if (list2.Count < list.Count)
					{
						for (int num = list.Count - 1; num >= list2.Count - 1; num--)
						{
							uiItemIcon.SetNavigatePairUpDown(list[num], list2[list2.Count - 1]);
						}
					}
					list = new List<Transform>(list2);
					list2.Clear();
				}
				// Row ends also break the left right chain between categories.
				previousItem = null;
			}
		}

		private void CreateItemCards(Dictionary<FTK_loreCategory.ID, List<FTK_loreItem.ID>> _items)
		{
			foreach (FTK_loreCategory.ID key in _items.Keys)
			{
				GameObject obj = Object.Instantiate(m_RowPrefab);
				obj.transform.SetParent(m_LoreRoot, false);
				string text = FTKHub.Localized<Google2u.TextMisc>(FTK_loreCategoryDB.Get(key).m_DisplayName);
				obj.GetComponentInChildren<Text>().text = text;
				foreach (FTK_loreItem.ID item2 in _items[key])
				{
					GameObject obj2 = Object.Instantiate(m_CardPrefab);
					m_AllCards.Add(obj2.GetComponent<uiLoreCard>());
					obj2.transform.SetParent(obj.transform, false);
					obj2.GetComponent<uiLoreCard>().Show(FTK_loreItemDB.Get(item2), this);
				}
			}
		}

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
			IEnumerator enumerator = m_LoreRoot.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Transform transform = (Transform)enumerator.Current;
					Object.Destroy(((Component)transform).gameObject);
				}
			}
			finally
			{
				IDisposable disposable;
				if ((disposable = enumerator as IDisposable) != null)
				{
					disposable.Dispose();
				}
			}
			base.OnClose();
		}

		public void ShowCategoryDescription(uiLoreCard _loreCard)
		{
			string localizerEnum = FTK_loreCategoryDB.GetDB().GetEntry(_loreCard.m_LoreItem.m_Category).m_CategoryDescription;
			m_CategoryDescription.text = FTKHub.Localized<Google2u.TextLoreStore>(((object)localizerEnum).ToString());
		}

		protected override void Update()
		{
			base.Update();
			// On a selection change the scroll runs for two seconds; the earlier assignment of 1
			// is overwritten.
			if ((Object)m_SelectedCard != (Object)m_LastSelected)
			{
				m_ScrollTimer = 1f;
				// Cards in the first category within the first column count plus two sit near the
				// top, so the content eases back to y 0 instead.
				if (((Component)m_LastSelected).transform.parent.GetSiblingIndex() == 0 && ((Component)m_LastSelected).transform.GetSiblingIndex() < m_ColumnCount + 2)
				{
					m_ScrollAction = ScrollFirstRow;
				}
				else
				{
					m_ScrollAction = delegate
					{
						CheckItemInScrollRect(((Component)m_LastSelected).transform, m_ScrollRect, m_SelectableParent);
					};
				}
				m_SelectedCard = m_LastSelected;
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
			Vector3 localPosition = ((Component)m_SelectableParent).transform.localPosition;
			// Moves by the remaining offset times rate times frame time; at rate 8 and 60 fps
			// about 13% of the gap closes each frame.
			localPosition.y += (0f - localPosition.y) * m_ScrollRate * Time.deltaTime;
			((Component)m_SelectableParent).transform.localPosition = localPosition;
		}

		private void CheckItemInScrollRect(Transform _itemTrans, ScrollRect _scrollRect, Transform _contentRoot)
		{
			Transform transform = _contentRoot;
			Canvas component = ((Component)FTKUI.Instance.m_MainCanvas).GetComponent<Canvas>();
			RectTransform component2 = ((Component)_scrollRect).GetComponent<RectTransform>();
			Rect screenRect = FTKUtil.GetScreenRect(component2, component, false);
			Rect screenRect2 = FTKUtil.GetScreenRect(((Component)_itemTrans).GetComponent<RectTransform>(), component, true);
			// Screen space y grows upward: an item below the viewport raises the content, one
			// above lowers it, each by a fraction of the overlap per frame.
			if (screenRect2.yMin < screenRect.yMin)
			{
				Vector3 position = ((Component)transform).transform.position;
				position.y += (screenRect.yMin - screenRect2.yMin) * m_ScrollRate * Time.deltaTime;
				((Component)transform).transform.position = position;
			}
			else if (screenRect2.yMax > screenRect.yMax)
			{
				Vector3 position2 = ((Component)transform).transform.position;
				position2.y -= (screenRect2.yMax - screenRect.yMax) * m_ScrollRate * Time.deltaTime;
				((Component)transform).transform.position = position2;
			}
		}
	}
}
