/*
 * Shows a world-space menu of choices as buttons and sends the one the player clicks to a game
 * action. Each public Initialize method first calls BaseInitialize to set the title, the owner
 * check and the continuation. It then fills one button-to-target dictionary through
 * InstantiateRewardButton, and ends with BaseFinishInitialize, which places the panel and gives
 * input focus to the first button. A click handler looks up the clicked button's target, acts on
 * it, and then ClickFinished destroys the buttons and Close resumes the waiting state machines.
 * The static AcceptChooseReward applies a packed reward of type, amount and item to the game
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FTKHelp;
using Google2u;
using GridEditor;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public class uiChooseRewardMenu : MonoBehaviour, uiWorldSpaceZoom.IWorldSpaceZoom
{
	/// <summary>
	/// Shared first step of every menu except the teleport confirmation. Only the owning
	/// character's client gets an interactable menu, because callers pass _cow.IsOwner. The
	/// CanvasGroup and input focus are looked up once and then cached. If the movement state
	/// machine is tracking, tracking stops and it moves toward the reward-choice state; Close sends
	/// it "Continue" again from "ChooseReward".
	/// </summary>
	private void BaseInitialize(string _title, uiChooseRewardMenu.RewardType _rType, CharacterOverworld _cow, bool _interactable, ContinueFSM _continueFSM)
	{
		if (this.m_CanvasGroup == null)
		{
			this.m_CanvasGroup = base.GetComponent<CanvasGroup>();
		}
		this.m_CanvasGroup.interactable = _interactable;
		this.m_ContinueFSM = _continueFSM;
		this.m_CurrentCow = _cow;
		this.m_RewardType = _rType;
		this.m_DisplayTitle.text = _title;
		if (this.m_InputFocus == null)
		{
			this.m_InputFocus = base.GetComponent<FTKInputFocus>();
			// Runs only on the first setup, so the input mode and the non-interactable canvas
			// entry are not added twice when the menu is opened again.
			this.m_InputFocus.m_InputMode = FTKInput.InputMode.InGameUI;
			this.m_InputFocus.m_SetNonInteract.Add(new CanvasGroupID("uiGameMain"));
		}
		else
		{
			// On a reopened menu the old selectables are cleared, so the focus list keeps only the
			// buttons about to be created.
			this.m_InputFocus.m_Selectables.Clear();
		}
		if (Movement.Instance.m_MovementFSM.ActiveStateName == "Tracking")
		{
			Movement.Instance.StopTracking();
			Movement.Instance.m_MovementFSM.SendEvent("chooseReward");
		}
	}

	/// <summary>
	/// Must run after the buttons are created, since it focuses the first registered selectable.
	/// EquipSelect, TownRespawn (also used for the teleport list), AlluringPool and ChooseDatabase
	/// panels sit at the left anchor. ReviveSelect, PlayerDummySelect and BoatLaunch panels sit at
	/// the centre anchor.
	/// </summary>
	private void BaseFinishInitialize()
	{
		if (this.m_InputFocus.m_Selectables.Count == 0)
		{
			Debug.LogError("No buttons, check code");
		}
		this.m_InputFocus.m_FirstSelected = this.m_InputFocus.m_Selectables[0];
		Vector3 localPosition = this.m_CenterPos.localPosition;
		if (this.m_RewardType == uiChooseRewardMenu.RewardType.EquipSelect || this.m_RewardType == uiChooseRewardMenu.RewardType.TownRespawn || this.m_RewardType == uiChooseRewardMenu.RewardType.AlluringPool || this.m_RewardType == uiChooseRewardMenu.RewardType.ChooseDatabase)
		{
			localPosition = this.m_LeftPos.localPosition;
		}
		this.m_DisplayRoot.localPosition = localPosition;
		this.m_DisplayRoot.gameObject.SetActive(true);
		FTKInput.Instance.SetFocus(this.m_InputFocus, this.m_InputFocus.m_FirstSelected, false, null, false);
	}

	/// <summary>
	/// Builds one button per entry of the database choice list. Each button's index is its position
	/// in that list, and its MultiChoose is what ClickMultiChoose later runs.
	/// </summary>
	public void InitializeFromDatabase(string _title, CharacterOverworld _cow, FTK_chooseReward.ID _chooseId, ContinueFSM _continueFSM)
	{
		this.BaseInitialize(_title, uiChooseRewardMenu.RewardType.ChooseDatabase, _cow, _cow.IsOwner, _continueFSM);
		this.m_MultiChooseButtons = new Dictionary<uiChooseRewardButton, MultiChoose>();
		List<MultiChoose> choices = FTK_chooseRewardDB.Get(_chooseId).GetChoices();
		for (int i = 0; i < choices.Count; i++)
		{
			MultiChoose multiChoose = choices[i];
			uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, multiChoose.GetDisplay(), "ClickMultiChoose", 0f, uiChooseRewardMenu.RewardType.ChooseDatabase);
			this.m_MultiChooseButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), multiChoose);
		}
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Lists the weapons the character can equip in combat, plus a cancel entry. Buttons are added
	/// to the existing map, which ClickFinished empties after any earlier click. For example, two
	/// weapons give buttons 0 and 1 and a cancel button at index 2.
	/// </summary>
	public void InitializeEquipWeaponCombat(CharacterOverworld _cow, ContinueFSM _continueFSM)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_battleButtonsEquipWeapon"), uiChooseRewardMenu.RewardType.EquipSelect, _cow, _cow.IsOwner, _continueFSM);
		List<MultiChoose> equipWeaponCombatChoices = _cow.m_CharacterStats.GetEquipWeaponCombatChoices();
		// The entry with item None is shown with the cancel label. OnRewardButtonSelect also
		// closes the item card when this entry is highlighted.
		equipWeaponCombatChoices.Add(new MultiChoose(ChooseType.EquipItemCombat, 0f, FTK_itembase.ID.None));
		for (int i = 0; i < equipWeaponCombatChoices.Count; i++)
		{
			MultiChoose multiChoose = equipWeaponCombatChoices[i];
			string text = (multiChoose.m_Item != FTK_itembase.ID.None) ? multiChoose.GetDisplay() : FTKHub.Localized<TextMenu>("STR_buttonCancel");
			uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, text, "ClickMultiChoose", 0f, uiChooseRewardMenu.RewardType.EquipSelect);
			this.m_MultiChooseButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), multiChoose);
		}
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Same layout as the combat equip list, but for items that can launch a boat. The appended
	/// None entry again acts as cancel.
	/// </summary>
	public void InitializeLaunchBoat(CharacterOverworld _cow, ContinueFSM _continueFSM)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_Choose"), uiChooseRewardMenu.RewardType.BoatLaunch, _cow, _cow.IsOwner, _continueFSM);
		List<MultiChoose> allBoatLaunchChoices = _cow.m_CharacterStats.GetAllBoatLaunchChoices();
		allBoatLaunchChoices.Add(new MultiChoose(ChooseType.LaunchBoatItem, 0f, FTK_itembase.ID.None));
		for (int i = 0; i < allBoatLaunchChoices.Count; i++)
		{
			MultiChoose multiChoose = allBoatLaunchChoices[i];
			string text = (multiChoose.m_Item != FTK_itembase.ID.None) ? multiChoose.GetDisplay() : FTKHub.Localized<TextMenu>("STR_buttonCancel");
			uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, text, "ClickMultiChoose", 0f, uiChooseRewardMenu.RewardType.BoatLaunch);
			this.m_MultiChooseButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), multiChoose);
		}
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Only valid while the character stands on an alluring pool, because its POI is cast to that
	/// type. No continuation is passed, so Close resumes nothing for this menu.
	/// </summary>
	public void InitializeAlluringPool(CharacterOverworld _cow)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_TravelTo"), uiChooseRewardMenu.RewardType.AlluringPool, _cow, _cow.IsOwner, null);
		MiniHexAlluringPool miniHexAlluringPool = (MiniHexAlluringPool)_cow.GetPOI();
		List<MiniHexAlluringPool> alluringPoolOptions = miniHexAlluringPool.GetAlluringPoolOptions();
		this.m_AlluringPoolButtons = new Dictionary<uiChooseRewardButton, MiniHexAlluringPool>();
		for (int i = 0; i < alluringPoolOptions.Count; i++)
		{
			MiniHexAlluringPool pool = alluringPoolOptions[i];
			uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, pool.m_HexLand.GetRealmDisplayValue(), "ClickAlluringPool", 0f, uiChooseRewardMenu.RewardType.AlluringPool);
			this.m_AlluringPoolButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), pool);
		}
		// The cancel index equals the number of pool buttons, so three pools give cancel index 3.
		// Its null value is how ClickAlluringPool recognizes cancel.
		uiChooseRewardMenu.RewardButtonInfo cancelButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(this.m_AlluringPoolButtons.Count, FTKHub.Localized<TextMenu>("STR_buttonCancel"), "ClickAlluringPool", 0f, uiChooseRewardMenu.RewardType.AlluringPool);
		this.m_AlluringPoolButtons.Add(this.InstantiateRewardButton(cancelButtonInfo, this), null);
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Lists only towns that at least one player has visited. A button's index is the town's
	/// position in the full town list, not its position among the shown buttons.
	/// </summary>
	public void InitializeTownRespawn(CharacterOverworld _cow, ContinueFSM _continueFSM)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_RespawnIn"), uiChooseRewardMenu.RewardType.TownRespawn, _cow, _cow.IsOwner, _continueFSM);
		List<MiniHexInfo> poilist = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town);
		this.m_RespawnTownButtons = new Dictionary<uiChooseRewardButton, MiniHexTown>();
		for (int i = 0; i < poilist.Count; i++)
		{
			MiniHexTown miniHexTown = (MiniHexTown)poilist[i];
			if (miniHexTown.m_VisitedBy.Count > 0)
			{
				uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, miniHexTown.GetPOIDisplayValue(), "ClickTownRespawn", 0f, uiChooseRewardMenu.RewardType.TownRespawn);
				this.m_RespawnTownButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), miniHexTown);
			}
		}
		uiChooseRewardMenu.RewardButtonInfo cancelButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(this.m_RespawnTownButtons.Count, FTKHub.Localized<TextMenu>("STR_buttonCancel"), "ClickTownRespawn", 0f, uiChooseRewardMenu.RewardType.TownRespawn);
		// The null town marks cancel. ClickTownRespawn then skips the respawn, and
		// OnRewardButtonSelect points the camera at the character instead.
		this.m_RespawnTownButtons.Add(this.InstantiateRewardButton(cancelButtonInfo, this), null);
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Asks for confirmation before opening the town list. BaseInitialize has not run yet, so
	/// tracking is stopped here. The penalty fraction is shown as a percent, so 0.15 becomes 15.
	/// "Yes" opens the list, and "no" returns the movement machine and continues with false.
	/// </summary>
	public void InitializeTownTeleport(CharacterOverworld _cow, ContinueFSM _cfsm)
	{
		if (Movement.Instance.m_MovementFSM.ActiveStateName == "Tracking")
		{
			Movement.Instance.StopTracking();
			Movement.Instance.m_MovementFSM.SendEvent("chooseReward");
		}
		ContinueFSM yes = new ContinueFSM(delegate()
		{
			this.InitializeTownTeleportList(_cow, _cfsm);
		}, ContinueFSM.WaitClients.Self);
		ContinueFSM no = new ContinueFSM(delegate()
		{
			this.CancelTownTeleport(_cfsm);
		}, ContinueFSM.WaitClients.Self);
		string message = FTKHub.Localized<TextMenu>("STR_areYouSureStatPenalty");
		message = string.Format(message, FTKUtil.RoundToInt(_cow.GetCurrentTownTeleportPenalty() * 100f));
		FTKUI.Instance.m_GlobalMessage.InitializeChoiceMessage(message, yes, no, 0.25f, false);
	}

	/// <summary>
	/// Same town filter as the respawn list, but buttons call ClickTownTeleport. _cfsm becomes
	/// m_ContinueFSM, which that handler continues with true or false.
	/// </summary>
	public void InitializeTownTeleportList(CharacterOverworld _cow, ContinueFSM _cfsm)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_RespawnIn"), uiChooseRewardMenu.RewardType.TownRespawn, _cow, _cow.IsOwner, _cfsm);
		List<MiniHexInfo> poilist = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town);
		this.m_RespawnTownButtons = new Dictionary<uiChooseRewardButton, MiniHexTown>();
		for (int i = 0; i < poilist.Count; i++)
		{
			MiniHexTown miniHexTown = (MiniHexTown)poilist[i];
			if (miniHexTown.m_VisitedBy.Count > 0)
			{
				uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, miniHexTown.GetPOIDisplayValue(), "ClickTownTeleport", 0f, uiChooseRewardMenu.RewardType.TownRespawn);
				this.m_RespawnTownButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), miniHexTown);
			}
		}
		uiChooseRewardMenu.RewardButtonInfo cancelButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(this.m_RespawnTownButtons.Count, FTKHub.Localized<TextMenu>("STR_buttonCancel"), "ClickTownTeleport", 0f, uiChooseRewardMenu.RewardType.TownRespawn);
		this.m_RespawnTownButtons.Add(this.InstantiateRewardButton(cancelButtonInfo, this), null);
		this.BaseFinishInitialize();
	}

	public void CancelTownTeleport(ContinueFSM _cfsm)
	{
		if (Movement.Instance.m_MovementFSM.ActiveStateName == "ChooseReward")
		{
			Movement.Instance.m_MovementFSM.SendEvent("Continue");
		}
		_cfsm.Continue(false);
	}

	/// <summary>
	/// Lets the player pick a combat dummy by character name. Under combat automation a random
	/// dummy is picked after a short delay.
	/// </summary>
	public void InitializeTargetDummyCombat(List<CharacterDummy> _players, CharacterOverworld _cow)
	{
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_SelectPlayer"), uiChooseRewardMenu.RewardType.PlayerDummySelect, _cow, _cow.IsOwner, null);
		this.m_DummySelectButtons = new Dictionary<uiChooseRewardButton, CharacterDummy>();
		for (int i = 0; i < _players.Count; i++)
		{
			uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(i, _players[i].m_CharacterOverworld.m_CharacterStats.m_CharacterName, "ClickDummySelectCombat", 0f, uiChooseRewardMenu.RewardType.PlayerDummySelect);
			this.m_DummySelectButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), _players[i]);
		}
		this.BaseFinishInitialize();
		if (CombatAutomation.Auto)
		{
			base.StartCoroutine(this.DoAutomatedSelect(uiChooseRewardMenu.RewardType.PlayerDummySelect));
		}
	}

	private IEnumerator DoAutomatedSelect(uiChooseRewardMenu.RewardType _rewardType)
	{
		yield return new WaitForSeconds(0.5f);
		if (_rewardType == uiChooseRewardMenu.RewardType.PlayerDummySelect)
		{
			List<uiChooseRewardButton> keys = new List<uiChooseRewardButton>(this.m_DummySelectButtons.Keys);
			// Random.Range with int bounds excludes the upper bound, so each key index from 0 to
			// Count-1 can be picked.
			uiChooseRewardButton button = keys[UnityEngine.Random.Range(0, keys.Count)];
			this.ClickDummySelectCombat(button);
		}
		yield break;
	}

	/// <summary>
	/// The revive continuation is stored apart from m_ContinueFSM, which gets null, so Close does
	/// not resume it; the click handlers do. In perma-death mode no menu opens and the flow
	/// continues with "continueMove".
	/// </summary>
	public void InitializeRevive(CharacterOverworld _cow, ContinueFSM _cfsm)
	{
		this.m_ReviveContinueFSM = _cfsm;
		this.m_CowSelectButtons.Clear();
		if (GameFlow.Instance.IsPermaDeath)
		{
			_cfsm.SetEvent("continueMove");
			_cfsm.Continue(null);
			return;
		}
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_RevivePlayer"), uiChooseRewardMenu.RewardType.ReviveSelect, _cow, _cow.IsOwner, null);
		int buttonIndex = 0;
		foreach (CharacterOverworld characterOverworld in _cow.m_HexLand.m_PlayersInHex)
		{
			// Offers only other players in the same hex who are waiting to respawn.
			if (characterOverworld.m_WaitForRespawn && characterOverworld != _cow)
			{
				uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(buttonIndex++, characterOverworld.m_CharacterStats.m_CharacterName, "ClickReviveSelect", 0f, uiChooseRewardMenu.RewardType.ReviveSelect);
				this.m_CowSelectButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), characterOverworld);
			}
		}
		// The cancel entry maps to the reviving character itself, and ClickReviveSelect treats
		// that as cancel. Inside a dungeon, judged by the current character, no cancel button is
		// added.
		if (!GameLogic.Instance.GetCurrentCOW().IsInDungeon())
		{
			uiChooseRewardMenu.RewardButtonInfo cancelButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(buttonIndex++, FTKHub.Localized<TextMenu>("STR_buttonCancel"), "ClickReviveSelect", 0f, uiChooseRewardMenu.RewardType.ReviveSelect);
			this.m_CowSelectButtons.Add(this.InstantiateRewardButton(cancelButtonInfo, this), _cow);
		}
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Lists the dead player dummies in the current encounter. The cancel entry maps to null, which
	/// ClickCombatReviveSelect treats as cancel.
	/// </summary>
	public void InitializeCombatRevive(CharacterOverworld _cow, ContinueFSM _cfsm)
	{
		this.m_ReviveContinueFSM = _cfsm;
		this.m_DummySelectButtons.Clear();
		this.BaseInitialize(FTKHub.Localized<TextMenu>("STR_RevivePlayer"), uiChooseRewardMenu.RewardType.ReviveSelect, _cow, _cow.IsOwner, null);
		int buttonIndex = 0;
		foreach (CharacterDummy characterDummy in EncounterSession.Instance.m_PlayerDummies.Values)
		{
			if (!characterDummy.m_IsAlive)
			{
				uiChooseRewardMenu.RewardButtonInfo rewardButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(buttonIndex++, characterDummy.m_CharacterOverworld.m_CharacterStats.m_CharacterName, "ClickCombatReviveSelect", 0f, uiChooseRewardMenu.RewardType.ReviveSelect);
				this.m_DummySelectButtons.Add(this.InstantiateRewardButton(rewardButtonInfo, this), characterDummy);
			}
		}
		uiChooseRewardMenu.RewardButtonInfo cancelButtonInfo = new uiChooseRewardMenu.RewardButtonInfo(this.m_DummySelectButtons.Count, FTKHub.Localized<TextMenu>("STR_buttonCancel"), "ClickCombatReviveSelect", 0f, uiChooseRewardMenu.RewardType.ReviveSelect);
		this.m_DummySelectButtons.Add(this.InstantiateRewardButton(cancelButtonInfo, this), null);
		this.BaseFinishInitialize();
	}

	/// <summary>
	/// Tears down the current choice set by destroying every created button and emptying every map.
	/// The click handlers read their target before calling this, because the lookup fails once the
	/// maps are cleared.
	/// </summary>
	public void ClickFinished()
	{
		foreach (uiChooseRewardButton uiChooseRewardButton in this.m_AllButtons)
		{
			UnityEngine.Object.Destroy(uiChooseRewardButton.gameObject);
		}
		this.m_AllButtons.Clear();
		this.m_RespawnTownButtons.Clear();
		this.m_AlluringPoolButtons.Clear();
		this.m_DummySelectButtons.Clear();
		this.m_CowSelectButtons.Clear();
		this.m_MultiChooseButtons.Clear();
	}

	/// <summary>
	/// Returns the movement machine from "ChooseReward" and resumes any stored continuation with
	/// null. The field is cleared right after, so a second Close resumes nothing. It then resets
	/// the camera shift, hides the panel and releases input focus.
	/// </summary>
	public void Close()
	{
		if (Movement.Instance.m_MovementFSM.ActiveStateName == "ChooseReward")
		{
			Movement.Instance.m_MovementFSM.SendEvent("Continue");
		}
		if (this.m_ContinueFSM != null)
		{
			this.m_ContinueFSM.Continue(null);
			this.m_ContinueFSM = null;
		}
		OverworldCamera.Instance.m_RtsCamera.m_TargetShift = 0f;
		this.m_DisplayRoot.gameObject.SetActive(false);
		FTKInput.Instance.Close(this.m_InputFocus);
	}

	/// <summary>
	/// Clones the shared button prefab and parents it under the display root. The scale is reset to
	/// one because SetParent keeps the world scale by default. The button is recorded for
	/// ClickFinished and registered as a selectable so BaseFinishInitialize can focus it.
	/// </summary>
	private uiChooseRewardButton InstantiateRewardButton(uiChooseRewardMenu.RewardButtonInfo _rbi, uiChooseRewardMenu _owner)
	{
		uiChooseRewardButton uiChooseRewardButton = UnityEngine.Object.Instantiate<uiChooseRewardButton>(FTKUI.Instance.m_ChooseRewardButton);
		uiChooseRewardButton.m_InputFocus = this.m_InputFocus;
		uiChooseRewardButton.m_UnitySelectable = uiChooseRewardButton.GetComponent<Button>();
		uiChooseRewardButton.transform.SetParent(this.m_DisplayRoot);
		uiChooseRewardButton.transform.localScale = Vector3.one;
		this.m_AllButtons.Add(uiChooseRewardButton);
		uiChooseRewardButton.InitializeButton(_rbi, _owner);
		this.m_InputFocus.AddSelectables(uiChooseRewardButton.GetComponent<uiFTKButton>());
		return uiChooseRewardButton;
	}

	/// <summary>
	/// _v must be an object array of ChooseType, float and item ID in that order; any other shape
	/// fails the casts. The continuation runs at the end for every type except Chaos, which passes
	/// it to the message coordinator instead. Unlisted types change nothing and only continue.
	/// </summary>
	public static void AcceptChooseReward(object _v, ContinueFSM _cfsm)
	{
		object[] values = (object[])_v;
		ChooseType chooseType = (ChooseType)values[0];
		float v = (float)values[1];
		FTK_itembase.ID id = (FTK_itembase.ID)values[2];
		bool continueAtEnd = true;
		switch (chooseType)
		{
		case ChooseType.Life:
			// v is truncated to an int before it is added, so 2.7 adds 2 lives to the pool sent to
			// all clients.
			GameFlow.Instance.RPCAllSelf("SetLifePool", new object[]
			{
				GameFlow.Instance.m_LifePool + (int)v
			});
			break;
		case ChooseType.Chaos:
			continueAtEnd = false;
			MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.ChaosChange, new object[]
			{
				GameFlow.Instance.m_Chaos,
				v
			});
			break;
		case ChooseType.Scourge:
			GameFlow.Instance.RemoveScourge();
			break;
		case ChooseType.Lore:
			LorePersistence.Instance.m_PendingLorePoints += (int)v;
			break;
		case ChooseType.Item:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			string abilityText = "+" + FTKHub.Instance.GetItemDisplayName(id);
			currentCOW.PlayCharacterAbilityEvent(abilityText, string.Empty);
			currentCOW.AddItemToBackpack(id, true);
			break;
		}
		case ChooseType.EquipItemCombat:
			if (id == FTK_itembase.ID.None)
			{
				// Cancel replaces the caller's continuation, so the final Continue re-enables the
				// battle stance buttons instead.
				_cfsm = new ContinueFSM(new Action(FTKUI.Instance.EnableBattleStanceButtons), ContinueFSM.WaitClients.Self);
			}
			else
			{
				CharacterOverworld currentCombatCOW = GameLogic.Instance.GetCurrentCombatCOW();
				currentCombatCOW.ForceEquip(id, true);
				currentCombatCOW.GetCombatDummy().SpawnHudText(FTKHub.Instance.GetItemDisplayName(id), string.Empty, HudTextManager.HudTextID.CombatCommentary, FTK_proficiencyTable.ID.None);
				FTKUI.Instance.m_ItemCardDisplay.CloseImmediately(false);
			}
			break;
		case ChooseType.LaunchBoatItem:
			if (id != FTK_itembase.ID.None)
			{
				CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
				currentCOW.RemoveItemFromBackpack(id);
				// The chosen item leaves the backpack, and the POI is told the purchase is done
				// with this player, the item, 0 and false.
				currentCOW.GetPOI().RPCAllSelf("BuyDoneRPC", new object[]
				{
					currentCOW.m_FTKPlayerID,
					id,
					0,
					false
				});
				FTKUI.Instance.m_ItemCardDisplay.CloseImmediately(false);
			}
			break;
		case ChooseType.ModArmor:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.PhysDef, v);
			break;
		}
		case ChooseType.ModResist:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MagDef, v);
			break;
		}
		case ChooseType.ModEvade:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.Evade, v);
			break;
		}
		case ChooseType.ModMaxHealth:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxHP, v);
			break;
		}
		case ChooseType.ModMaxFocus:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxFocus, v);
			break;
		}
		case ChooseType.ModToughness:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.toughness, v);
			break;
		}
		case ChooseType.ModFortitude:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.fortitude, v);
			break;
		}
		case ChooseType.ModTalent:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.talent, v);
			break;
		}
		case ChooseType.ModVitality:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.vitality, v);
			break;
		}
		case ChooseType.ModAwareness:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.awareness, v);
			break;
		}
		case ChooseType.ModQuickness:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.quickness, v);
			break;
		}
		case ChooseType.ModLuck:
		{
			CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
			currentCOW.m_CharacterStats.AugmentCharacterStat(FTK_weaponStats2.SkillType.luck, v);
			break;
		}
		}
		if (continueAtEnd)
		{
			_cfsm.Continue(null);
		}
	}

	public void ClickMultiChoose(uiChooseRewardButton _button)
	{
		// The choice runs before ClickFinished, which would otherwise remove the button from the
		// map.
		this.m_MultiChooseButtons[_button].OnChoose(this.m_CurrentCow);
		this.ClickFinished();
		this.Close();
	}

	public void ClickTownRespawn(uiChooseRewardButton _button)
	{
		if (this.m_RespawnTownButtons[_button] != null)
		{
			// The continuation waits for all clients and then calls Close again. By then the
			// direct Close below has already cleared m_ContinueFSM.
			this.m_CurrentCow.RPCAllSelf("RespawnRPC", new object[]
			{
				this.m_RespawnTownButtons[_button].m_HexLand.GetHexLandID(),
				CharacterOverworld.ResurrectionType.Town,
				new ContinueFSM(new Action(this.Close), ContinueFSM.WaitClients.All)
			});
		}
		this.ClickFinished();
		this.Close();
	}

	public void ClickTownTeleport(uiChooseRewardButton _button)
	{
		if (this.m_RespawnTownButtons[_button] != null)
		{
			this.m_CurrentCow.RPCAllSelf("TownTeleport", new object[]
			{
				this.m_RespawnTownButtons[_button].m_HexLand.GetHexLandID()
			});
			this.ClickFinished();
			// The continuation is resumed with true and cleared first, so Close does not resume it
			// a second time with null.
			this.m_ContinueFSM.Continue(true);
			this.m_ContinueFSM = null;
			this.Close();
		}
		else
		{
			this.m_ContinueFSM.Continue(false);
			this.m_ContinueFSM = null;
			this.ClickFinished();
			this.Close();
		}
	}

	public void ClickAlluringPool(uiChooseRewardButton _button)
	{
		// A pool target sends the character there. The null cancel entry instead shuts the
		// location menu and sends "Cancel" to the movement sub-machine.
		if (this.m_AlluringPoolButtons[_button] != null)
		{
			this.m_AlluringPoolButtons[_button].GoToThisPool(this.m_CurrentCow);
		}
		else
		{
			uiLocationMenuDisplay.Instance.StartShutdown(null);
			FTKUtil.SendEventSubFSM(FTKHub.Instance.m_Movement, "Cancel");
		}
		this.ClickFinished();
		this.Close();
	}

	public void ClickDummySelectCombat(uiChooseRewardButton _button)
	{
		// The chosen dummy becomes the attack target that the damage calculator uses.
		GameLogic.Instance.m_DamageCalculator.m_UserPickAttackTarget = this.m_DummySelectButtons[_button];
		this.ClickFinished();
		this.Close();
	}

	public void ClickReviveSelect(uiChooseRewardButton _button)
	{
		// The target is read before ClickFinished empties the map.
		CharacterOverworld characterOverworld = this.m_CowSelectButtons[_button];
		this.ClickFinished();
		this.Close();
		// Choosing another player sets "reviveFinished" and starts a normal respawn in that
		// player's hex. OnReviveComplete resumes the flow after all clients confirm. Choosing
		// oneself is the cancel path and continues with "continueMove".
		if (characterOverworld != this.m_CurrentCow)
		{
			this.m_ReviveContinueFSM.SetEvent("reviveFinished");
			characterOverworld.RPCAllSelf("RespawnRPC", new object[]
			{
				characterOverworld.m_HexLand.GetHexLandID(),
				CharacterOverworld.ResurrectionType.Normal,
				new ContinueFSM(new Action(this.OnReviveComplete), ContinueFSM.WaitClients.All)
			});
		}
		else
		{
			this.m_ReviveContinueFSM.Continue("continueMove");
		}
	}

	public void ClickCombatReviveSelect(uiChooseRewardButton _button)
	{
		CharacterDummy characterDummy = this.m_DummySelectButtons[_button];
		this.ClickFinished();
		this.Close();
		// Unity's bool conversion makes a null, or a destroyed, dummy the cancel path. That path
		// only re-enables the stance buttons and leaves the revive continuation waiting.
		if (!characterDummy)
		{
			FTKUI.Instance.EnableBattleStanceButtons();
			return;
		}
		CharacterOverworld characterOverworld = characterDummy.m_CharacterOverworld;
		Debug.Log(characterOverworld.m_CharacterStats.m_CharacterName + " revived");
		// Combat resurrection. The revive continuation resumes once every client has run the
		// respawn.
		characterOverworld.RPCAllSelf("RespawnRPC", new object[]
		{
			characterOverworld.m_HexLand.GetHexLandID(),
			CharacterOverworld.ResurrectionType.Combat,
			new ContinueFSM(delegate()
			{
				this.m_ReviveContinueFSM.Continue(null);
			}, ContinueFSM.WaitClients.All)
		});
	}

	public void OnReviveComplete()
	{
		this.m_ReviveContinueFSM.Continue(null);
	}

	/// <summary>
	/// Callback when the zoom-in ends: plays the menu sound, and revive menus also show the
	/// reviving tutorial.
	/// </summary>
	public void ZoomInFinished()
	{
		AudioManager.Instance.AudioEvent("Play_gui_ex_choose_reward_menu", null);
		if (this.m_RewardType == uiChooseRewardMenu.RewardType.ReviveSelect)
		{
			FTKTutorial.Instance.ShowTutorial(FTKTutorial.Type.Reviving, false, true);
		}
	}

	/// <summary>
	/// Runs on highlight, not on click. Town entries move the camera to the town, or to the
	/// character for cancel. Equip and database entries preview the item, or close the card for a
	/// None item. Other types do nothing here.
	/// </summary>
	public void OnRewardButtonSelect(uiChooseRewardButton _button)
	{
		if (_button.m_Info.m_RewardType == uiChooseRewardMenu.RewardType.TownRespawn)
		{
			if (this.m_RespawnTownButtons[_button] == null)
			{
				this.m_CurrentCow.SetCameraTarget(true);
			}
			else
			{
				this.m_RespawnTownButtons[_button].m_FollowHelper.SetCameraTarget(true);
			}
		}
		else if (_button.m_Info.m_RewardType == uiChooseRewardMenu.RewardType.EquipSelect || _button.m_Info.m_RewardType == uiChooseRewardMenu.RewardType.ChooseDatabase)
		{
			FTK_itembase.ID item = this.m_MultiChooseButtons[_button].m_Item;
			if (item == FTK_itembase.ID.None)
			{
				FTKUI.Instance.m_ItemCardDisplay.CloseImmediately(false);
			}
			else
			{
				FTKUI.Instance.m_ItemCardDisplay.Show(item, base.transform, this.m_CurrentCow, uiItemDetail.Mode.Shop, null, true, 0, null, true);
			}
		}
	}

	public void OnRewardButtonDeselect(uiChooseRewardButton _button)
	{
	}

	/// <summary>
	/// Keeps the panel hidden until BaseFinishInitialize shows it.
	/// </summary>
	private void Start()
	{
		this.m_DisplayRoot.gameObject.SetActive(false);
	}

	/// <summary>
	/// Set by BaseInitialize. It chooses the panel position and whether the revive tutorial
	/// appears.
	/// </summary>
	[NonSerialized]
	public uiChooseRewardMenu.RewardType m_RewardType;

	public Text m_DisplayTitle;

	public RectTransform m_DisplayRoot;

	public RectTransform m_LeftPos;

	public RectTransform m_CenterPos;

	/// <summary>
	/// Every button created since the last ClickFinished, across all maps.
	/// </summary>
	private List<uiChooseRewardButton> m_AllButtons = new List<uiChooseRewardButton>();

	/// <summary>
	/// A null town value marks the cancel button.
	/// </summary>
	private Dictionary<uiChooseRewardButton, MiniHexTown> m_RespawnTownButtons = new Dictionary<uiChooseRewardButton, MiniHexTown>();

	/// <summary>
	/// A null pool value marks the cancel button.
	/// </summary>
	private Dictionary<uiChooseRewardButton, MiniHexAlluringPool> m_AlluringPoolButtons = new Dictionary<uiChooseRewardButton, MiniHexAlluringPool>();

	/// <summary>
	/// Serves both target selection and combat revive; in the revive list a null dummy marks
	/// cancel.
	/// </summary>
	private Dictionary<uiChooseRewardButton, CharacterDummy> m_DummySelectButtons = new Dictionary<uiChooseRewardButton, CharacterDummy>();

	/// <summary>
	/// In the overworld revive list, the reviving character itself marks cancel.
	/// </summary>
	private Dictionary<uiChooseRewardButton, CharacterOverworld> m_CowSelectButtons = new Dictionary<uiChooseRewardButton, CharacterOverworld>();

	private Dictionary<uiChooseRewardButton, MultiChoose> m_MultiChooseButtons = new Dictionary<uiChooseRewardButton, MultiChoose>();

	private CharacterOverworld m_CurrentCow;

	/// <summary>
	/// Resumed by Close with null, unless a handler has already resumed and cleared it.
	/// </summary>
	[NonSerialized]
	public ContinueFSM m_ContinueFSM;

	/// <summary>
	/// Kept apart from m_ContinueFSM so that Close does not resume the revive flow; only the revive
	/// handlers do.
	/// </summary>
	private ContinueFSM m_ReviveContinueFSM;

	private FTKInputFocus m_InputFocus;

	private CanvasGroup m_CanvasGroup;

	/// <summary>
	/// Data handed to each button: m_Index is its slot, m_Func names the click handler in this
	/// class, and m_Value is 0 in every construction here.
	/// </summary>
	[Serializable]
	public class RewardButtonInfo
	{
		public RewardButtonInfo()
		{
		}

		public RewardButtonInfo(int _index, string _display, string _func, float _value, uiChooseRewardMenu.RewardType _rType)
		{
			this.m_Index = _index;
			this.m_Display = _display;
			this.m_Func = _func;
			this.m_Value = _value;
			this.m_RewardType = _rType;
		}

		public int m_Index;

		public uiChooseRewardMenu.RewardType m_RewardType;

		public string m_Func;

		public float m_Value;

		public string m_Display;

		public AkEventID m_ClickSound;
	}

	/// <summary>
	/// Chooses the panel position and which map OnRewardButtonSelect reads for a highlighted
	/// button.
	/// </summary>
	public enum RewardType
	{
		StatGain,
		OtherGain,
		StoneTable,
		TownRespawn,
		PlayerDummySelect,
		AlluringPool,
		ReviveSelect,
		ChooseDatabase,
		EquipSelect,
		BoatLaunch
	}
}
