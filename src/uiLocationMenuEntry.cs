/*
 * A location-menu button whose click runs a handler found by reflection. SetEntry fills the texts
 * and image from a menu entry and looks up a public method of the entry's function name on the
 * location's runtime type. OnClick invokes that method with the menu's character as its one
 * argument. When no method was found, OnClick instead sends a function name set through
 * SetLocationMenuFunction as a Unity message to the location menu display. After UpdateWithCost,
 * Update enables or disables the button by the current character's gold.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class uiLocationMenuEntry : MonoBehaviour
{
	[System.NonSerialized]
	public MethodInfo m_MethodInfo;

	[System.NonSerialized]
	public uiLocationMenu m_Menu;

	public Image m_Image;

	public Button m_Button;

	public Text m_Text0;

	public Text m_Text1;

	public bool m_Update;

	private bool m_PlaySound;

	private int m_SoundEventID;

	private int m_Cost;

	private string m_LocationFuncName;

	private void Awake()
	{
		m_Button = GetComponent<Button>();
	}

	public void SetEntry(uiLocationMenu.Entry _entry, uiLocationMenu _menu)
	{
		m_Update = false;
		m_Cost = 0;
		m_Text0.text = FTKHub.Localized<Google2u.TextMenu>(_entry.m_Text0);
		m_Text1.text = _entry.m_Text1;
		m_Image.sprite = _entry.m_Image;
		m_Menu = _menu;
		System.Type type = m_Menu.m_Location.GetType();
		m_MethodInfo = type.GetMethod(_entry.m_Function);
		m_PlaySound = _entry.m_PlaySound;
		// With no sound event, the previously stored ID is kept.
		if (_entry.m_SoundEventID != null)
		{
			m_SoundEventID = _entry.m_SoundEventID.m_EventID;
		}
		if (m_MethodInfo == null)
		{
			Debug.LogError("Cannot find handler " + _entry.m_Function);
		}
		CharacterOverworld cow = GameLogic.Instance.GetCurrentCOW();
		// Upgrade-pipe entries tie the next pipe's item to the ServiceButton, but only when a next
		// pipe exists.
		if (_entry.m_Function == "OnUpgradePipe" && GridEditor.FTK_pipeDB.GetDB().GetNextPipe(cow) != GridEditor.FTK_pipe.ID.None)
		{
			GridEditor.FTK_pipe.ID nextPipe = GridEditor.FTK_pipeDB.GetDB().GetNextPipe(cow);
			GetComponent<ServiceButton>().m_AssociatedItem = GridEditor.FTK_pipeDB.Get(nextPipe).m_PipeItem;
		}
	}

	public void SetLocationMenuFunction(string _funcName)
	{
		m_LocationFuncName = _funcName;
	}

	public void OnClick()
	{
		if (m_MethodInfo != null)
		{
			m_MethodInfo.Invoke(m_Menu.m_Location, new object[1] { m_Menu.m_Cow });
		}
		else if (!string.IsNullOrEmpty(m_LocationFuncName))
		{
			uiLocationMenuDisplay.Instance.SendMessage(m_LocationFuncName);
		}
	}

	public void UpdateWithCost(int _cost)
	{
		m_Update = true;
		m_Cost = _cost;
	}

	public void EnableButton()
	{
		m_Button.interactable = true;
		m_Text0.color = m_Button.colors.normalColor;
	}

	public void DisableButton()
	{
		m_Button.interactable = false;
		m_Text0.color = m_Button.colors.disabledColor;
	}

	private void Update()
	{
		// A cost of 0 turns the check off. Example: cost 50 with 40 gold disables the button, and
		// it is enabled again once gold reaches 50. Enable and disable run only when the state
		// changes.
		if (m_Update && m_Cost > 0)
		{
			if (GameLogic.Instance.GetCurrentCOW().m_CharacterStats.m_Gold >= m_Cost)
			{
				if (!m_Button.interactable)
				{
					EnableButton();
				}
			}
			else if (m_Button.interactable)
			{
				DisableButton();
			}
		}
	}
}
