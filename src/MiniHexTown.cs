/*
 * Runs a town on the map: its shop stock, side quests, services, boat launching, lock state, night
 * light and name tag. Awake2 reads the town ID from instantiation data, registers the start POI,
 * creates the name tag and finds the night light. UpdateMarketItems rebuilds the stock.
 * UpdateSideQuest regenerates the quest list and sends it to the other clients. Both refreshes set
 * the "new" counters, which count down once per new round unless the town has a siege quest. Boat
 * launching keeps the caller's ContinueFSM in m_StoredContinueFSM so the later accept or choose
 * callbacks can resume it.
 */
using FTK;
using System.Collections.Generic;
using System.Linq;
using GridEditor;
using UnityEngine;
using Google2u;


public class MiniHexTown : MiniHexInfo
{
    [FTKSerialize] public FTK_townStats.ID m_ID;
    [FTKSerialize] private bool m_CheatStartStock = false;
    /// <summary>
    /// Rounds left to show the "new quest" and "new shop" icons; decremented and synced in
    /// UpdateTurn.
    /// </summary>
    [FTKSerialize, ExplicitSync] public int m_NewQuestCounter = 0;
    [FTKSerialize, ExplicitSync] public int m_NewShopCounter = 0;
    /// <summary>
    /// Count how often the market and the quests were refreshed; used only for the debug logs.
    /// </summary>
    [FTKSerialize] public int m_MarketRefreshHistory = 0;
    [FTKSerialize] public int m_QuestRefreshHistory = 0;
    [FTKSerialize] public int m_QuestTaken = 0;

    /// <summary>
    /// Holds quest IDs, rebuilt by UpdateSideQuest and replaced wholesale by SyncQuestListRPC.
    /// </summary>
    [FTKSerialize] public List<int> m_QuestList = new List<int>();
    public Light m_NightLight = null;

    public enum InstantiationDataTown
    {
        TownID = InstantiationData.COUNT,
        COUNT
    }

    /// <summary>
    /// Set only in the boat-launch branch of PreShowLocationMenu, and resumed by OnAcceptBoatLaunch
    /// or ChooseRewardCompleteStoredFSM.
    /// </summary>
    private ContinueFSM m_StoredContinueFSM;

    [System.NonSerialized]
    public uiPoiNameTag m_NameTag;

    public override void Awake2()
    {
        base.Awake2();

        m_ID = (FTK_townStats.ID)m_PhotonView.instantiationData[(int)InstantiationDataTown.TownID];

        // Records this town as the game's start POI when the definition names it.
        if (GameDefinition.Instance.IsStartPOI(this))
        {
            FTKHub.Instance.m_StartPOI = this;
        }

        // create name tag
        if (!m_NameTag)
        {
            m_NameTag = GameObject.Instantiate(FTKUI.Instance.m_PoiNameTagPrefab);
            m_NameTag.transform.SetParent(FTKUI.Instance.m_PoiNameTags, false);
            m_NameTag.transform.localScale = Vector3.one;
            m_NameTag.Initialize(this);
        }

        // for these, the hex is set to the index name, we want the POI to be set to its ID
        m_HexLand.name = m_ID.ToString();

        // setup night light
        Transform nightLight = m_HexLand.m_HexInfo.transform.Find("nightLightHex");

        if (nightLight)
        {
            m_NightLight = nightLight.GetComponent<Light>();
        }

        InstantiateLockFX(FTKHex.Instance.m_FxQuestLock);
    }

    public override void Initialize()
    {
        base.Initialize();

        m_LockFx.SetActive(m_Locked);

		// Loaded saves whose stock lacks the pipe upgrade get one added to both the maximum and
		// the current stock, so RestockItemsRPC can manage it like other items.
		if (m_IsDeserializing && !m_ShopItemStock.ContainsKey(FTK_itembase.ID.pipeUpgrade))
		{
			m_ShopItemStock.Add(FTK_itembase.ID.pipeUpgrade, 1);
			m_ShopItemStockCurrent.Add(FTK_itembase.ID.pipeUpgrade, 1);
		}
    }

    public override void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
    {
        // location is locked
        if (m_Locked)
        {
            OnlineText text = new OnlineText("This town is not accessible", OnlineText.FormatType.None);
            MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.GlobalMessageCOW,
                   text, 0.0f);
            return;
        }


        // The boat prompt appears only when the character carries a boat item and the town is on
        // the shore. Otherwise the normal menu opens.
        if(_cow.HasInventoryBoatItem())
        {
            if(m_HexLand.IsShore())
            {
                // Confirming calls OnAcceptBoatLaunch, while declining resumes the caller's FSM
                // directly. Either way, the FSM is stored for the later accept path.
                if(m_HexLand.HasVacantWaterNeighbor())
                {
                    OnlineText text = new OnlineText(
                    new OnlineText.Data("STR_LaunchBoatMessage", false, OnlineText.Data.LocTable.TextMisc),
                    new OnlineText.Data("STR_boatGeneric", true, OnlineText.Data.LocTable.TextItem),
                    OnlineText.FormatType.Format);
                    ContinueFSM confirmFSM = new ContinueFSM(OnAcceptBoatLaunch, ContinueFSM.WaitClients.Self);
                    ContinueFSM declineFSM = _cfsm;
                    m_StoredContinueFSM = _cfsm;

                    FTKUI.Instance.m_GlobalMessage.InitializeChoiceMessage(text.GetText(), confirmFSM, declineFSM, 0.0f, true);
                }
                else
                {
                    // A shore town with no vacant water neighbour shows an error and never opens
                    // the menu.
                    OnlineText text = new OnlineText("STR_LaunchBoatError", OnlineText.FormatType.None);
                    MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.GlobalMessageCOW,
                            text, 0.0f);
                }
            }
            else
            {
                base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
            }
        }
        else
        {
            base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
        }

    }

    public override bool ShowLocationMenu()
    {
        // location is locked
        if (m_Locked)
        {
            return false;
        }
        
        return true;
    }

    public override void OnShowLocationMenu(CharacterOverworld _cow)
    {
        // The range overlay is drawn only for siege towns, and OnHideLocationMenu always clears
        // it.
        if (HasSiegeQuest())
        {
            DrawInRange(true);
        }
    }

    public override void OnHideLocationMenu()
    {
        DrawInRange(false);
    }

    public void OnAcceptBoatLaunch()
    {
        CharacterOverworld cow = GameLogic.Instance.GetCurrentCOW();

        List<MultiChoose> choices = cow.m_CharacterStats.GetAllBoatLaunchChoices();

        // With exactly one launchable boat, the item is removed and the buy is broadcast at cost
        // 0, then the stored FSM resumes. With several, the player chooses first.
        if (choices.Count == 1)
        {
            cow.RemoveItemFromBackpack(choices[0].m_Item);
            RPCAllSelf("BuyDoneRPC", cow.m_FTKPlayerID, choices[0].m_Item, 0, false);
            m_StoredContinueFSM.Continue();
        }
        else
        {
            FTKUI.Instance.m_ChooseRewardMenu.InitializeLaunchBoat(GameLogic.Instance.GetCurrentCOW(), new ContinueFSM(ChooseRewardCompleteStoredFSM, ContinueFSM.WaitClients.Self));
        }
    }

    void ChooseRewardCompleteStoredFSM(object _v)
    {
        uiChooseRewardMenu.AcceptChooseReward(_v, m_StoredContinueFSM);
    }

    public override bool ShowInRange()
    {
        return HasSiegeQuest();
    }

    public override string GetIDString()
    {
        return m_ID.ToString();
    }

    public override MenuPOIDisplayValues GetMenuDisplayValues()
    {
        MenuPOIDisplayValues values = new MenuPOIDisplayValues(this);

        if(HasSiegeQuest())
        {
            values.m_Top = FTKHub.Localized<TextLore>("STR_siegeTownPopup");
            values.m_Bottom =FTKHub.Localized<TextLore>("STR_siegeLore");
        }
        else
        {
            values.m_Top = FTKHub.Localized<TextLore>("STR_" + GetIDString() + "Popup");
            values.m_Bottom = FTKHub.Localized<TextLore>("STR_TownLore");
        }

        return values;
    }

    public override PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();
        profile.m_Title = GetPOIDisplayValue();
        if (HasSiegeQuest())
        {
			profile.m_Effect = FTKHub.Localized<TextLore>("STR_siegeTownPopup");
        }
        else
        {
			profile.m_Effect = FTKHub.Localized<TextInfo>("STR_" + base.GetIDString() + "Effect");
        }
        profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[FTK_characterModifier.ModType.StatMod];
        profile.m_StateLocked = m_Locked;

        return profile;
    }

	public override string GetBuyMenuDisplayTitle()
	{
		return FTKHub.Localized<TextMenu>("STR_TownMarket");
	}

    // Get this town specific properties from the global definition, (ignores realm and gameconfig)
    public TownProperties GetTownProperties()
    {
        return GameDefinition.Instance.GetTownProperties(m_ID);
    }

    public override float GetCostMultiplier(CharacterOverworld _cow)
    {
        // Sums the realm's town multiplier and the character's shop price modifier. When the
        // bandit king is active, the sum doubles; for example, 1.0 + 0.1 = 1.1 becomes 2.2.
        float multiplier = GameDefinition.Instance.GetRealmProperties(m_HexLand.m_HexInfo.m_Realm).m_TownCostMultiplier
                                       + _cow.m_CharacterStats.ShopPriceModifier;

        if (HauntManager.IsBanditKingActive())
        {
            multiplier += multiplier;
        }
        return multiplier;
    }

    [PunRPC]
    public void RestockItemsRPC()
    {
        // Each call raises every item below its maximum by one. For example, an item with maximum
        // 3 and current 1 goes to 2, then 3, and then stays at 3.
        foreach (FTK_itembase.ID item in m_ShopItemStock.Keys)
        {
            int cur = m_ShopItemStockCurrent.GetItemCount(item);
            int max = m_ShopItemStock[item];

            if (cur < max)
            {
                m_ShopItemStockCurrent.Add(item, 1);
            }
        }
    }

    public void SetLightIntensity(float _intensity)
    {
        if (m_NightLight)
        {
            // Any intensity of zero or less turns the light off.
            m_NightLight.enabled = _intensity > 0.0f;
            m_NightLight.intensity = _intensity;
        }
    }
    
    public override void UpdateTurn(bool _isNewRound)
    {
        base.UpdateTurn(_isNewRound);

        if (_isNewRound)
        {
            // Siege towns keep their counters frozen. Elsewhere, each new round lowers them by
            // one, down to zero, for example 2, 1, 0, 0.
            if(! HasSiegeQuest())
            {
                m_NewQuestCounter = Mathf.Max(m_NewQuestCounter - 1, 0);
                m_NewShopCounter = Mathf.Max(m_NewShopCounter - 1, 0);
            }
			
            // Syncs on every new round, even when the counters did not change.
            SyncMembers("m_NewQuestCounter", "m_NewShopCounter");
        }

        if (!IsMasterClient)
        {
            return;
        }
    }

    public void UpdateMarketItems()
    {
        m_MarketRefreshHistory++;

        Debug.Log(GetIDString() + " market refresh: " + m_MarketRefreshHistory);

        // Fresh containers replace the old ones, so leftover stock from the previous refresh is
        // dropped.
        m_ShopItemStock = new Dictionary<FTK_itembase.ID, int>();
        m_ShopItemStockCurrent = new ItemContainer();

        // Staples come from the game difficulty, the realm, basic armour for the current
        // progression tier, the pipe upgrade, and boats in shore towns.
        var townStaples = new List<FTK_itembase.ID>(GameFlow.Instance.GameDifficulty.m_TownStaples);
        townStaples.AddRange(FTK_realmDB.GetDB().GetEntry(m_HexLand.m_HexInfo.m_Realm).m_TownStapleItems);
        townStaples.AddRange(GameLogic.Instance.m_TownManager.GetSimpleArmorItems(GameDefinition.Instance.GetGameStage().GetCurrentProgressionTier()));
        townStaples.Add(FTK_itembase.ID.pipeUpgrade);

        // Add Boat Items if we are coastal        
        if (m_HexLand.IsShore())
        {            
            townStaples.AddRange(GetBoatItemsForSale());
        }

        // A staple listed in more than one source is stocked once.
        foreach (FTK_itembase.ID item in townStaples.Distinct())
        {
            // Each staple starts at the item database's shop stock, both as its maximum and its
            // current count.
            int stock = FTK_itemsDB.GetDB().GetEntry(item)._shopStock;
            m_ShopItemStock[item] = stock;
            m_ShopItemStockCurrent.Add(item, stock);
        }

        // m_Shops and m_ItemsPerShop are read with the same index, so m_ItemsPerShop must have at
        // least as many entries as m_Shops.
        for (int j = 0; j < GetTownDBEntry().m_Shops.Length; j++)
        {
            GameLogic.Instance.m_TownManager.CreateShopInventory(GetTownDBEntry().m_ItemsPerShop[j], GetTownDBEntry().m_Shops[j], this, true, false, false);
        }

        SyncShopStock();

        // Set after SyncShopStock, so this counter value travels to other clients only through the
        // later SyncMembers in UpdateTurn.
        m_NewShopCounter = VisualParams.Instance.m_NewShopIconRound;
    }

    public void UpdateSideQuest()
    {
        m_QuestRefreshHistory++;

        Debug.Log(GetIDString() + " side quest refresh: " + m_QuestRefreshHistory);

        GameStage stage = GameDefinition.Instance.GetGameStage();

        m_QuestList.Clear();

        // Adding Assigned Quests
        int maxQuests = GameDefinition.Instance.GetTownProperties(m_ID).m_SideQuestsAvailable;
        List<Quest.Reward> validRewards = new List<Quest.Reward>();
        Quest.Reward reward = Quest.Reward.None;

        int loopBreaker = 0;
        // Keeps generating until the town's side-quest quota is met; a failed generation adds
        // nothing and the loop tries again.
        while (m_QuestList.Count < maxQuests)
        {
            reward = Quest.Reward.None;
            // Check for StapleQuestProperties that can spawn in this town
            foreach (Quest.Reward biasReward in GameDefinition.Instance.m_StapleQuests.Keys)
            {
                if (validRewards.Contains(biasReward))
                    continue;

                switch (GameDefinition.Instance.m_StapleQuests[biasReward].m_AssignTo)
                {
                    case StapleQuestProperties.AssignTo.All:
                        reward = biasReward;
                        break;
                    case StapleQuestProperties.AssignTo.Capitals:
                        if(GetDBEntry().m_RealmCapital)
                            reward = biasReward;
                        break;
                    case StapleQuestProperties.AssignTo.NonCapitals:
                        if (!GetDBEntry().m_RealmCapital)
                            reward = biasReward;
                        break;
                    case StapleQuestProperties.AssignTo.Random:
                        break;
                }

                if (reward != Quest.Reward.None)
                {
                    validRewards.Add(reward);
                    break;
                }             
            }

            // The current list is passed in so the new quest can take the existing ones into
            // account.
            Quest quest = new Quest(m_HexLand, stage, m_QuestList, reward);
            
            if (quest.m_GeneratedProperly)
            {
                m_QuestList.Add(quest.m_QuestID);
            }
            
            //Loop Breaker
            loopBreaker++;
            // After more than 20 attempts, Debug.Break pauses play in the Unity editor; the loop
            // condition itself is unchanged.
            if (loopBreaker > 20)
                Debug.Break();
        }

        ShowMarketRefreshAlert();

        if (m_QuestList.Count > 0)
        {
            m_NewQuestCounter = VisualParams.Instance.m_NewQuestIconRound;
        }
        else
        {
            m_NewQuestCounter = 0;
        }

        // Other clients receive only the IDs and set their counters through SyncQuestListRPC the
        // same way as here.
        RPCAllButSelf("SyncQuestListRPC", FTKUtil.ListToArray(m_QuestList));
    }

    [PunRPC]
    public void SyncQuestListRPC(int[] _questList)
    {
        ShowMarketRefreshAlert();
        m_QuestList = new List<int>(_questList);
        if (m_QuestList.Count > 0)
        {
            m_NewQuestCounter = VisualParams.Instance.m_NewQuestIconRound;
        }
        else
        {
            m_NewQuestCounter = 0;
        }
    }

    public void RemoveQuest(int _questID)
    {
        RPCAllSelf("RemoveQuestRPC",  _questID);
    }

    [PunRPC]
    public void RemoveQuestRPC(int _questID)
    {
        // The given ID is not used; taking any quest clears the whole list and increments
        // m_QuestTaken.
        m_QuestTaken++;
        m_QuestList.Clear();
    }

    public FTK_townStats GetDBEntry()
    {
        return FTK_townStatsDB.GetDB().GetEntry(m_ID);
    }

    public void ShowMarketRefreshAlert()
    {
        // The refresh alert is suppressed in round zero, so the initial setup shows no flag.
        if (GameFlow.Instance.m_RoundCount == 0)
        {
            return;
        }

        uiGameTrackerHUD.Instance.m_FlagAlert.DisplayFlagAlert(FTKHub.Localized<Google2u.TextMisc>("STR_townRefresh"));
    }

    public override void OnMouseOver()
    {
        m_NameTag.HightlightNameTag();
    }

    public override void OnMouseOff()
    {
        m_NameTag.ResetHighlight();
    }

    public void OnVisitShop(CharacterOverworld _cow)
    {
        uiBuyMenuHud.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
    }

    public void OnGetQuest(CharacterOverworld _cow)
    {
        uiGetQuestMenu.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
    }

    public void OnTownService(CharacterOverworld _cow)
    {
        uiTownServiceMenu.Instance.EnableMenu(GetPOIDisplayValue(), null, this, _cow.m_FTKPlayerID);
    }

    public override void SetMenuEntryAppearance(
        CharacterOverworld _cow
        , bool _isStartOfTurn
        , uiLocationMenuEntry _entry
        , bool _isPeep)
    {
        base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);

        // Entries are matched by method name string, so renaming OnGetQuest or the OnFight menu
        // method breaks these rules.
        switch (_entry.m_MethodInfo.Name)
        {
            case "OnGetQuest":
                if (GameCheat.Instance.m_DemoMode)
                {
                    _entry.DisableButton();
                }
                break;
            case "OnFight":
                if (_isPeep)
                {
                    _entry.DisableButton();
                }
                break;
        }
    }

    public FTK_townStats GetTownDBEntry()
    {
        // Looks up by the ID's string name, while GetDBEntry looks up by the enum value.
        return FTK_townStatsDB.GetDB().GetEntryByStringID(GetIDString());
    }

    /// <summary>
    /// A shared static list: non-shore towns return this same instance, so a caller that modifies
    /// it would change the services of every such town.
    /// </summary>
    private static List<MiniHexServiceType> BaseServices = new List<MiniHexServiceType>()
    {
        {MiniHexServiceType.Inn},
        {MiniHexServiceType.Healer},
        {MiniHexServiceType.Priest},
        {MiniHexServiceType.Meditation}
    };

    public override List<MiniHexServiceType> GetServices()
    {
        if (m_HexLand.IsShore())
        {
            // Shore towns get a copy with boat repair and reclaim added, leaving the shared list
            // untouched.
            List<MiniHexServiceType> services = new List<MiniHexServiceType>(BaseServices);
            services.Add(MiniHexServiceType.BoatRepair);
            services.Add(MiniHexServiceType.BoatReclaim);
            return services;
        }

        return BaseServices;
    }

    public override int GetServiceCost(MiniHexServiceType _serviceType, CharacterOverworld _cow, bool _priceScale)
    {
        int baseValue = GameLogic.Instance.GetServiceBaseCost(_serviceType);

        // With price scaling, the rounding is left to FTKUtil.Price. Otherwise, the base cost
        // times the multiplier is rounded, for example 10 × 1.1 = 11.
        if (_priceScale)
        {
            return FTKUtil.Price(baseValue, GetCostMultiplier(_cow));
        }
        return FTKUtil.RoundToInt(baseValue * GetCostMultiplier(_cow));
    }
}
