/*
 * Runs one map point of interest whose behavior branches on a utility ID read from network
 * instantiation data: ports, night boats and markets, kraken wards, lighthouses, stone tables and
 * USS_Atlas. Awake2 reads the ID and builds the art and a hidden lock effect; Initialize then
 * orients port art and sets effect visibility from the activated and locked flags. Location-menu
 * actions come as method pairs, an action and its Check, and SetMenuEntryAppearance matches
 * entries by method name. Activation goes through the ToggleActivateUtility RPC, which updates the
 * flag, effects, hex state and, for kraken wards, hex immunity. PreShowLocationMenu can replace
 * the menu with a message or choice and saves its continuation in m_StoredContinueFSM for the
 * accept callbacks.
 */
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

public class MiniHexUtility : MiniHexInfo
{
	[FTKSerialize]
	[HideInInspector]
	public FTK_utility.ID m_ID;

	[FTKSerialize]
	public bool m_UtilityActivated;

	/// <summary>
	/// HasMoreInfo and GetMoreInfoString both key on m_ID, but GetMoreInfoString indexes directly,
	/// so the Dictionary indexer throws KeyNotFoundException unless HasMoreInfo is true.
	/// </summary>
	public Dictionary<FTK_utility.ID, string> m_EncyclopediaPageIDs = new Dictionary<FTK_utility.ID, string>();

	[FTKSerialize]
	[HideInInspector]
	public string m_AlternativeDisplayName;

	/// <summary>
	/// Set by PreShowLocationMenu only when it offers a choice; OnAcceptBoatLaunch and
	/// ChooseRewardCompleteStoredFSM resume it, so it must already be set when they run.
	/// </summary>
	private ContinueFSM m_StoredContinueFSM;

	[HideInInspector]
	private bool m_CheatStartStock;

	public override bool HasMoreInfo => m_EncyclopediaPageIDs.ContainsKey(m_ID);

	/// <summary>
	/// Slot indexes into m_PhotonView.instantiationData: UtilityID is slot 3, AlternateNameID slot
	/// 4, and COUNT evaluates to 5.
	/// </summary>
	public enum InstantiationDataUtility
	{
		UtilityID = 3,
		AlternateNameID,
		COUNT
	}

	public override void Awake2()
	{
		base.Awake2();
		// The ID must be read first, because GetDBEntry looks the database entry up by m_ID.
		m_ID = (FTK_utility.ID)m_PhotonView.instantiationData[(int)InstantiationDataUtility.UtilityID];
		m_EnterSoundEvent = GetDBEntry().m_SoundID;
		// Instantiate the utility's art asset, set it to be a child of the attached object that gets rotated to face the neighboring water hex.
		AttachGameObject(UnityEngine.Object.Instantiate(GetDBEntry().m_ArtAsset), false);
		m_UtilityActivated = false;

		// The lock effect starts hidden; Initialize shows it according to m_Locked.
		InstantiateLockFX(FTKHex.Instance.m_FxQuestLock);
		m_LockFx.SetActive(false);
	}

	/// <summary>
	/// Replaces the whole stock on every call. Night boats and markets get a 12-item inventory of
	/// every shop type, and the port gets its staples plus boat items. Any other ID leaves both
	/// containers empty and skips SyncShopStock.
	/// </summary>
	public void PopulateShopItems()
	{
		m_ShopItemStock = new Dictionary<FTK_itembase.ID, int>();
		m_ShopItemStockCurrent = new ItemContainer();
		switch (m_ID)
		{
			case FTK_utility.ID.NightBoat:
			case FTK_utility.ID.NightMarket:
				GameLogic.Instance.m_TownManager.CreateShopInventory(12, TownManager.ShopType.All, this);
				SyncShopStock();
				break;
			case FTK_utility.ID.Port:
			{
				// The port list puts the staples first, then the boats returned by
				// GetBoatItemsForSale.
				List<FTK_itembase.ID> portStock = FTKUtil.ArrayToList(GameLogic.Instance.m_TownManager.m_PortStaples);
				portStock.AddRange(GetBoatItemsForSale());
				GameLogic.Instance.m_TownManager.CreateSpecificInventory(this, FTKUtil.ListToArray(portStock));
				SyncShopStock();
				break;
			}
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		switch (m_ID)
		{
		case FTK_utility.ID.Port:
		{
			Transform dockFacing = null;
			// Picks the water neighbor that lies furthest along z and skips null neighbors.
			// Example: water neighbors at z 1.0 and 2.5 leave dockFacing on the 2.5 one.
			foreach (HexLand neighbor in m_HexLand.m_Neighbors)
			{
				if ((bool)neighbor && neighbor.IsWater() && (!dockFacing || dockFacing.position.z < neighbor.transform.position.z))
				{
					dockFacing = neighbor.transform;
				}
			}
			if ((bool)dockFacing)
			{
				m_AttachedObject.transform.LookAt(dockFacing);
			}
			else
			{
				Debug.LogError("MiniHexUtility Initialize Error");
			}
			// For ports only, slot 4 holds a localization key, and the localized boat dock name
			// overrides the display name in GetPOIDisplayValue.
			m_AlternativeDisplayName = FTKHub.Localized<Google2u.BoatDockNames>((string)m_PhotonView.instantiationData[(int)InstantiationDataUtility.AlternateNameID]);
            break;
        }
		case FTK_utility.ID.Lighthouse:
		case FTK_utility.ID.KrakenWard:
		case FTK_utility.ID.USS_Atlas:
            // For these three IDs the active effect shows while the utility is not yet used; a
            // locked utility hides it below.
            ActiveFxToggle(!m_UtilityActivated);
            break;
		}
		// The steps run in this order so the lock check comes last and hides the active effect
		// even for a utility that is not yet used.
		PoiEffectToggle(m_UtilityActivated);
		if (m_UtilityActivated)
		{
			// Reapplies the used state with _deactivateHex true, which also hides the active
			// effect and deactivates the hex.
			ToggleActivateUtility(true, true);
		}
		m_LockFx.SetActive(m_Locked);
		if (m_Locked)
		{
			ActiveFxToggle(false);
		}
	}

	public FTK_utility GetDBEntry()
	{
		return FTK_utilityDB.GetDB().GetEntry(m_ID);
	}

	public override MenuPOIDisplayValues GetMenuDisplayValues()
	{
		MenuPOIDisplayValues menuDisplayValues = base.GetMenuDisplayValues();
		if (m_ID == FTK_utility.ID.KrakenWard)
		{
			// For a kraken ward the bottom text is a format string. With a bottom of "within {0}
			// hexes" and a radius of 2, it reads "within 2 hexes".
			menuDisplayValues.m_Bottom = string.Format(menuDisplayValues.m_Bottom, GameFlow.Instance.m_KrakenWardRadius);
		}
		return menuDisplayValues;
	}

	public override string GetIDString()
	{
		// The result also builds the "STR_" + id + "Effect" localization key in GetPOIProfile.
		return base.GetIDString() + m_ID.ToString();
	}

	public override string GetMoreInfoString()
	{
		return m_EncyclopediaPageIDs[m_ID];
	}

	public override string GetPOIDisplayValue()
	{
		if (!string.IsNullOrEmpty(m_AlternativeDisplayName))
		{
			return m_AlternativeDisplayName;
		}
		return base.GetPOIDisplayValue();
	}

	public override PoiProfile GetPOIProfile()
	{
		PoiProfile poiProfile = new PoiProfile()
		{
			m_Title = GetPOIDisplayValue(),
			m_Effect = FTKHub.Localized<Google2u.TextInfo>("STR_" + GetIDString() + "Effect"),
			m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[FTK_characterModifier.ModType.StatMod]
		};
		// State precedence: a deactivated USS_Atlas is shown cleared with the used text, and any
		// other deactivated utility is shown locked. Otherwise an activated one is shown active,
		// and m_Locked then sets the locked state on top of either.
		if (m_Deactivated)
		{
			if (m_ID == FTK_utility.ID.USS_Atlas)
			{
				poiProfile.m_Effect = FTKHub.Localized<Google2u.TextInfo>("STR_PoiUsedEffect");
				poiProfile.m_StateCleared = true;
			}
			else
			{
				poiProfile.m_StateLocked = true;
			}
		}
		else if (m_UtilityActivated)
		{
			poiProfile.m_StateActive = true;
		}
		if (m_Locked)
		{
			poiProfile.m_StateLocked = true;
		}
		return poiProfile;
	}

	public override float GetCostMultiplier(CharacterOverworld _cow)
	{
		switch (m_ID)
		{
		case FTK_utility.ID.NightMarket:
			// Additive, not multiplied: a merchant scale of 1.2 and a character modifier of -0.1
			// give 1.1. Every other ID pays the plain price of 1.
			return GameDefinition.Instance.m_MerchantPriceScale + _cow.m_CharacterStats.ShopPriceModifier;
		default:
			return 1f;
		}
	}

    public override bool ShowLocationMenu()
	{
        // Night boats and markets depend only on night, so being locked does not hide them. Kraken
        // wards hide in rain or after activation, and stone tables and lighthouses hide after
        // activation. Other IDs hide when locked or deactivated.
        switch (m_ID)
        {
            case FTK_utility.ID.NightBoat:
            case FTK_utility.ID.NightMarket:
                return FTKHub.Instance.m_TimeOfDayProperties.IsItNight();

            case FTK_utility.ID.KrakenWard:
                if (GameLogic.Instance.m_WeatherManager.IsItRaining() || m_UtilityActivated)
                    return false;
                return true;
            case FTK_utility.ID.StoneTable:
            case FTK_utility.ID.Lighthouse:
                return !m_UtilityActivated;
            default:
                return !m_Locked && !m_Deactivated;
        }
	}

	public override void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
	{
		// A locked utility skips every custom message and uses the base behavior.
		if (m_Locked)
		{
			base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
		}
		else
		{
			// A message replaces the normal menu when showMessage is set; it may offer the
			// prismatic fish trade or a boat launch.
			bool showMessage = false;
			bool offerFishTrade = false;
			bool offerBoatLaunch = false;
			OnlineText onlineText = new OnlineText();
			switch (m_ID)
			{
			case FTK_utility.ID.NightBoat:
			case FTK_utility.ID.NightMarket:
				if (!FTKHub.Instance.m_TimeOfDayProperties.IsItNight())
				{
					showMessage = true;
					onlineText = new OnlineText(new OnlineText.Data("STR_ClosedDuringDay"), new OnlineText.Data(OnlineText.Data.Type.POIDisplay, m_HexLand.GetHexLandID(), true), OnlineText.FormatType.Format);
				}
				else if (_cow.HasInventoryItem(FTK_itembase.ID.conPrismaticFish))
				{
					showMessage = true;
					offerFishTrade = true;
					onlineText = new OnlineText(new OnlineText.Data("STR_PrismaticFish"), new OnlineText.Data(OnlineText.Data.Type.ItemDisplay, FTK_itembase.ID.conPrismaticFish, true), OnlineText.FormatType.Format);
				}
				break;
			case FTK_utility.ID.KrakenWard:
				if (GameLogic.Instance.m_WeatherManager.IsItRaining())
				{
					showMessage = true;
					onlineText = new OnlineText(new OnlineText.Data("STR_KrakenWardRaining"), new OnlineText.Data(OnlineText.Data.Type.POIDisplay, m_HexLand.GetHexLandID(), true), OnlineText.FormatType.Format);
				}
				else if (m_UtilityActivated)
				{
					showMessage = true;
					onlineText = new OnlineText(new OnlineText.Data("STR_KrakenWardActivated"), new OnlineText.Data(OnlineText.Data.Type.POIDisplay, m_HexLand.GetHexLandID(), true), OnlineText.FormatType.Format);
				}
				break;
			case FTK_utility.ID.Port:
				// A character carrying a boat item at a port always gets a message: a launch offer
				// if a water neighbor is vacant, otherwise the launch error.
				if (_cow.HasInventoryBoatItem())
				{
					if (m_HexLand.HasVacantWaterNeighbor())
					{
						showMessage = true;
						offerBoatLaunch = true;
						onlineText = new OnlineText(new OnlineText.Data("STR_LaunchBoatMessage"), new OnlineText.Data("STR_boatGeneric", true, OnlineText.Data.LocTable.TextItem), OnlineText.FormatType.Format);
					}
					else
					{
						showMessage = true;
						onlineText = new OnlineText("STR_LaunchBoatError");
					}
				}
				break;
			}
			if (showMessage)
			{
				// Choice messages keep _cfsm both as the decline continuation and in
				// m_StoredContinueFSM, so the accept path can resume the same flow later.
				if (offerFishTrade)
				{
					ContinueFSM accept = new ContinueFSM(OnAcceptTradePrismaticFish);
					m_StoredContinueFSM = _cfsm;
					FTKUI.Instance.m_GlobalMessage.InitializeChoiceMessage(onlineText.GetText(), accept, _cfsm);
				}
				else if (offerBoatLaunch)
				{
					ContinueFSM accept = new ContinueFSM(OnAcceptBoatLaunch);
					m_StoredContinueFSM = _cfsm;
					FTKUI.Instance.m_GlobalMessage.InitializeChoiceMessage(onlineText.GetText(), accept, _cfsm);
				}
				else
				{
					// Plain messages such as "closed during day" or "raining" go through
					// MessageCoordinator, and the normal menu is not shown.
					MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.GlobalMessageCOW, onlineText, 0f);
				}
			}
			else
			{
				base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
			}
		}
	}

	public void OnAcceptTradePrismaticFish()
	{
		// Takes the fish from the current character, then opens the FishMarket reward choice;
		// finishing that choice resumes the stored continuation.
		GameLogic.Instance.GetCurrentCOW().RemoveItemFromBackpack(FTK_itembase.ID.conPrismaticFish);
		OnlineText text = new OnlineText(new OnlineText.Data("STR_Choose", false, OnlineText.Data.LocTable.TextMenu), OnlineText.FormatType.None);
		MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(ChooseRewardCompleteStoredFSM), MessageCoordinator.MessageType.ChooseReward, text, FTK_chooseReward.ID.FishMarket);
	}

	public void OnAcceptBoatLaunch()
	{
		CharacterOverworld currentCOW = GameLogic.Instance.GetCurrentCOW();
		List<MultiChoose> allBoatLaunchChoices = currentCOW.m_CharacterStats.GetAllBoatLaunchChoices();
		// With exactly one launchable boat, it launches at once through BuyDoneRPC and resumes the
		// flow. With more than one, the player picks in the reward menu, which resumes the stored
		// continuation.
		if (allBoatLaunchChoices.Count == 1)
		{
			currentCOW.RemoveItemFromBackpack(allBoatLaunchChoices[0].m_Item);
			RPCAllSelf("BuyDoneRPC", currentCOW.m_FTKPlayerID, allBoatLaunchChoices[0].m_Item, 0, false);
			m_StoredContinueFSM.Continue();
		}
		else
		{
			FTKUI.Instance.m_ChooseRewardMenu.InitializeLaunchBoat(GameLogic.Instance.GetCurrentCOW(), new ContinueFSM(ChooseRewardCompleteStoredFSM));
		}
	}

	[PunRPC]
	public void ToggleActivateUtility(bool _toggle, bool _deactivateHex)
	{
		m_UtilityActivated = _toggle;
		PoiEffectToggle(_toggle);
		if (_deactivateHex)
		{
			ActiveFxToggle(false);
			DeactivateHex();
		}
		else
		{
			ActiveFxToggle(true);
			ActivateHex();
		}
		if (m_ID == FTK_utility.ID.KrakenWard)
		{
			ToggleKrakenWardRadius(_toggle);
		}
    }

    public void OnActivateKrakenWard(CharacterOverworld _cow)
	{
		// The activation goes through RPCAllSelf rather than a local call, so the change reaches
		// the other copies of this object.
		RPCAllSelf("ToggleActivateUtility", true, true);
		uiLocationMenuDisplay.Instance.StartShutdown();
	}

	/// <summary>
	/// Offered only by a kraken ward that has not been activated yet.
	/// </summary>
	public bool OnActivateKrakenWardCheck(CharacterOverworld _cow, bool _isStartOfTurn)
	{
		if (m_ID == FTK_utility.ID.KrakenWard && !m_UtilityActivated)
		{
			return true;
		}
		return false;
	}

	public void OnUseStoneTable(CharacterOverworld _cow)
	{
		// Using the table costs 20 max HP, marks the table used and hides the menu for the
		// CultDevice1 reward choice. ChooseRewardComplete then sends "Shutdown" to the menu FSM.
		_cow.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxHP, -20f);
		RPCAllSelf("ToggleActivateUtility", true, true);
		uiLocationMenuDisplay.Instance.HideTemporarily();
		OnlineText text = new OnlineText(new OnlineText.Data("STR_Choose", false, OnlineText.Data.LocTable.TextMenu), OnlineText.FormatType.None);
		MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(ChooseRewardComplete), MessageCoordinator.MessageType.ChooseReward, text, FTK_chooseReward.ID.CultDevice1);
	}

	private void ChooseRewardComplete(object _v)
	{
		uiChooseRewardMenu.AcceptChooseReward(_v, new ContinueFSM(uiLocationMenuDisplay.Instance.m_FSM.Fsm, "Shutdown"));
	}

	/// <summary>
	/// Unlike ChooseRewardComplete, this one resumes the flow saved by PreShowLocationMenu instead
	/// of shutting the location menu down.
	/// </summary>
	private void ChooseRewardCompleteStoredFSM(object _v)
	{
		uiChooseRewardMenu.AcceptChooseReward(_v, m_StoredContinueFSM);
	}

	public bool OnUseStoneTableCheck(CharacterOverworld _cow, bool _isStartOfTurn)
	{
		if (m_ID == FTK_utility.ID.StoneTable)
		{
			return true;
		}
		return false;
	}

	public void OnPurchaseBoat(CharacterOverworld _cow)
	{
		uiBuyMenuHud.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
	}

	public bool OnPurchaseBoatCheck(CharacterOverworld _cow, bool _isStartOfTurn)
	{
		if (m_ID == FTK_utility.ID.Port)
		{
			return true;
		}
		return false;
	}

	public void OnEnterNightMarket(CharacterOverworld _cow)
	{
		uiBuyMenuHud.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
	}

	public bool OnEnterNightMarketCheck(CharacterOverworld _cow, bool _isStartOfTurn)
	{
		if (m_ID == FTK_utility.ID.NightMarket)
		{
			return true;
		}
		return false;
    }

    public void OnActivateLightHouse(CharacterOverworld _cow)
    {
        RPCAllSelf("ToggleActivateUtility", true, true);
		// Reveals three hexes beyond the spell reveal radius, so a spell radius of 2 reveals 5
		// around the lighthouse.
		GameLogic.Instance.RevealHexLand(m_HexLand, GameLogic.Instance.m_SpellRevealRadius + 3);
		GameLogic.Instance.InstantiateGameObjectOnHexland("fxVisionScroll", m_HexLand.GetHexLandID());
        _cow.UpdatePlayerAction(9);
        OnLeaveOrEndTurn(_cow);
    }

    public bool OnActivateLightHouseCheck(CharacterOverworld _cow, bool _isStartOfTurn)
    {
        if (m_ID == FTK_utility.ID.Lighthouse)
            return true;
        return false;
    }

    public override void SetMenuEntryAppearance(CharacterOverworld _cow, bool _isStartOfTurn, uiLocationMenuEntry _entry, bool _isPeep)
	{
		base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);
		switch (_entry.m_MethodInfo.Name)
		{
		case "OnUseStoneTable":
		case "OnActivateKrakenWard":
			// Peeking disables the stone table and kraken ward buttons, so these actions can't be
			// used from a peek.
			if (_isPeep)
			{
				_entry.DisableButton();
			}
			break;
		}
	}

	public override HexLand.Type AppearAs()
	{
		return GetDBEntry().m_AppearAs;
	}

	public override void UpdateTurn(bool _isNewRound)
	{
		base.UpdateTurn(_isNewRound);
		if (!_isNewRound)
		{
			return;
		}
		// Restocks on the first round of each day. With RoundsPerDay at 3, rounds 3, 6 and 9
		// repopulate the shops.
		int roundOfDay = GameFlow.Instance.m_RoundCount % GameFlow.Instance.RoundsPerDay;
		if (roundOfDay == 0)
		{
			PopulateShopItems();
		}
	}

	/// <summary>
	/// Only kraken wards show a range. GetInRangeRadius returns the kraken ward radius for any ID.
	/// </summary>
	public override bool ShowInRange()
	{
		return m_ID == FTK_utility.ID.KrakenWard;
	}

	public override int GetInRangeRadius(bool _enemyAmbushed)
	{
		return GameFlow.Instance.m_KrakenWardRadius;
	}

	public override void GetPickupRange(List<HexLand> _list)
	{
		if (m_ID == FTK_utility.ID.KrakenWard)
		{
			m_HexLand.GetRange(GameFlow.Instance.m_KrakenWardRadius, HexLand.SelectType.All, _list);
		}
	}

	/// <summary>
	/// Ports offer boat repair and boat reclaim. Every other ID returns a new empty list.
	/// </summary>
	public override List<MiniHexServiceType> GetServices()
	{
		switch (m_ID)
		{
		case FTK_utility.ID.Port:
		{
			List<MiniHexServiceType> services = new List<MiniHexServiceType>();
			services.Add(MiniHexServiceType.BoatRepair);
			services.Add(MiniHexServiceType.BoatReclaim);
			return services;
		}
		default:
			return new List<MiniHexServiceType>();
		}
	}

	public override int GetServiceCost(MiniHexServiceType _serviceType, CharacterOverworld _cow, bool _priceScale)
	{
		switch (_serviceType)
		{
		case MiniHexServiceType.BoatReclaim:
			return 0;
		case MiniHexServiceType.BoatRepair:
			// Reclaim is free. Repair scales the base repair cost by GetCostMultiplier, which is 1
			// for a port.
			return FTKUtil.Price(GameLogic.Instance.m_MiscManager.m_BaseBoatRepairCost, GetCostMultiplier(_cow));
		default:
			return 0;
		}
	}

	public void OnUtilityService(CharacterOverworld _cow)
	{
		uiTownServiceMenu.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
	}

	public bool OnUtilityServiceCheck(CharacterOverworld _cow, bool _isStartOfTurn)
	{
		if (m_ID == FTK_utility.ID.Port)
		{
			return true;
		}
		return false;
	}

	private void ToggleKrakenWardRadius(bool _toggle)
	{
		List<HexLand> hexesInRange = new List<HexLand>();
		// Sets the flag on each hex that GetRange returns for the radius and clears it again when
		// _toggle is false.
		m_HexLand.GetRange(GameFlow.Instance.m_KrakenWardRadius, HexLand.SelectType.All, hexesInRange);
		foreach (HexLand hex in hexesInRange)
		{
			hex.m_KrakenImmune = _toggle;
		}
	}
}
