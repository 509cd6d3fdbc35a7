/*
 * Modal prompt for the lore store with two layouts: InitializeLoreSpend shows yes/no buttons with
 * a cost prompt, and InitializeLoreCantAfford shows a single okay button. Each Initialize call
 * stores the callbacks and takes input focus. The matching OnYes, OnNo or OnOkay handler releases
 * focus, runs the stored callback and hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiLoreConfirm : MonoBehaviour
{
	public delegate void MessageCallBack();

	public StartGameFE.uiLoreStore m_Owner;

	public RectTransform m_ChoiceButtons;

	public RectTransform m_OkayButtons;

	public Text m_TextDisplay;

	public FTKInputFocus m_InputFocus;

	private MessageCallBack m_YesMessageCallBack;

	private MessageCallBack m_NoMessageCallBack;

	private MessageCallBack m_OkMessageCallBack;

	public void InitializeLoreSpend(uiLoreCard _loreCard)
	{
		gameObject.SetActive(true);
		string text = FTKHub.Localized<Google2u.TextMenu>("STR_LoreSpendPrompt");
		// The cost is passed as the first format argument and the card title as the second.
		text = string.Format(text, _loreCard.m_LoreItem.GetLoreCost().ToString(), _loreCard.m_CardTitle);
		m_TextDisplay.text = text;
		m_YesMessageCallBack = _loreCard.CommitToLorePurchase;
		m_NoMessageCallBack = m_Owner.Refresh;
		m_ChoiceButtons.gameObject.SetActive(true);
		m_OkayButtons.gameObject.SetActive(false);
		FTKInput.Instance.SetFocus(m_InputFocus, null, true, null, false);
	}

	public void InitializeLoreCantAfford(uiLoreCard _loreCard)
	{
		gameObject.SetActive(true);
		string text = FTKHub.Localized<Google2u.TextMenu>("STR_LoreSpendNotEnough");
		m_TextDisplay.text = text;
		m_OkMessageCallBack = m_Owner.Refresh;
		m_ChoiceButtons.gameObject.SetActive(false);
		m_OkayButtons.gameObject.SetActive(true);
		FTKInput.Instance.SetFocus(m_InputFocus, null, true, null, false);
	}

	public void InitializeOkConfirm()
	{
	}

	/// <summary>
	/// Expects an earlier InitializeLoreCantAfford, the only place m_OkMessageCallBack is set.
	/// </summary>
	public void OnOkay()
	{
		FTKInput.Instance.Close(m_InputFocus);
		m_OkMessageCallBack();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The yes and no callbacks are set only by InitializeLoreSpend.
	/// </summary>
	public void OnYes()
	{
		FTKInput.Instance.Close(m_InputFocus);
		m_YesMessageCallBack();
		gameObject.SetActive(false);
	}

	public void OnNo()
	{
		FTKInput.Instance.Close(m_InputFocus);
		m_NoMessageCallBack();
		gameObject.SetActive(false);
	}
}
