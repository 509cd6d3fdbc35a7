/*
 * Tests the menus that appear when a character stands on a world-map location: towns, sanctums,
 * hero statues, utilities such as the port, ward, table and lighthouse, portals and safe camps.
 * Every test rebuilds the world with Scene.World and then picks a location with Place (by POI type
 * and list index) or Utility (by utility ID). Visit snaps the current character onto that hex and
 * opens the location menu, and the test clicks entries under m_EntryRoot by name. Results are
 * checked on character stats, on the location's fields and on the menu FSM's active state name
 * ("Done" or "Shutdown"). Portrait covers locations that answer with a portrait message that has
 * to be clicked away.
 */
using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class LocationsTests
{
    /// <summary>
    /// One Shell is shared by every test in the class. Per-test state comes from Scene.World, not
    /// from the shell.
    /// </summary>
    static readonly Shell gShell = new Shell();

    static CharacterOverworld Cow { get { return GameLogic.Instance.GetCurrentCOW(); } }

    /// <summary>
    /// Throws if the index runs past the list for that type or if the entry found is not a T. The
    /// indices the tests pass (0, 1, 2) therefore depend on the POI order of the loaded scene.
    /// </summary>
    static T Place<T>(MiniHexInfo.MiniHexType _type, int _index = 0) where T : MiniHexInfo
    {
        return (T)GameLogic.Instance.GetPOIList(_type)[_index];
    }

    /// <summary>
    /// The current character stands on the location and its menu is shown, as the turn's step does.
    /// </summary>
    static void Visit(MiniHexInfo _poi)
    {
        // The hex's big and small indices become the SnapToRPC arguments. The location menu is
        // then opened explicitly, because snapping alone is not relied on to open it.
        HexLandID id = _poi.m_HexLand.GetHexLandID();
        gShell.Execute(Cow.name + " SnapToRPC " + id.m_BigIndex + " " + id.m_SmallIndex + " true true");
        gShell.Execute("uiLocationMenuDisplay ShowLocationMenu");
    }

    /// <summary>
    /// The location's portrait message shows, and is clicked away.
    /// </summary>
    static void Portrait(string _text)
    {
        // The first wait lets the message appear before its text is read. The second wait comes
        // before the click that dismisses it.
        gShell.Execute("wait 0.3");
        Assert.Contains(_text, MessagePresenter.Instance.m_PortraitMessageHud.m_Message.text);
        gShell.Execute("wait 0.3");
        gShell.Execute("click MessagePresenter/m_PortraitMessageHud");
    }

    static string[] MenuEntries()
    {
        // The entry names are handler names such as "OnVisitShop". Tests compare whole arrays, so
        // both the entries' order and their count matter.
        return uiLocationMenuDisplay.Instance.m_Menu.m_Entries.Select(e => e.name).ToArray();
    }

    [Fact]
    public void TownMenuSellsGivesQuestsAndServicesAtTheTownsPrice()
    {
        Scene.World();
        MiniHexTown town = Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town);
        Visit(town);
        Assert.Equal(new[] { "OnVisitShop", "OnGetQuest", "OnTownService" }, MenuEntries());

        CharacterStats stats = Cow.m_CharacterStats;
        stats.m_Gold = 100;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnVisitShop");
        // The stock is recorded first so the end of the test can check that it refills after a
        // full round.
        int stock = town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade);
        // The expected price is pipe1's gold value scaled by this town's cost multiplier for the
        // character. Buying the pipe upgrade sets m_Pipe directly and leaves the backpack empty.
        int price = FTKUtil.Price(FTK_itemsDB.GetDB().GetEntry(FTK_itembase.ID.pipe1)._goldValue, town.GetCostMultiplier(Cow));
        gShell.Execute("click FTKUI/uiBuyMenuHud/m_EntryRoot/pipeUpgrade");
        Assert.Equal(100 - price, stats.m_Gold);
        Assert.Equal(FTK_pipe.ID.pipe1, stats.m_Pipe);
        Assert.True(Cow.m_Backpack.IsEmpty());
        Assert.Equal(stock - 1, town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade));
        gShell.Execute("click FTKUI/uiBuyMenuHud/Close");

        // The town's first quest is taken, and the list is then expected to be empty, so this
        // scene's town offers exactly one quest.
        int quest = town.m_QuestList[0];
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnGetQuest");
        gShell.Execute("click FTKUI/uiGetQuestMenu/m_EntryRoot/Quest" + quest);
        Assert.Contains(quest, stats.m_SideQuests);
        Assert.Empty(town.m_QuestList);

        stats.m_HealthCurrent = 1;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnTownService");
        int healer = town.GetServiceCost(MiniHexServiceType.Healer, Cow, true);
        // Gold is set one below the healer cost and a frame is run so the service menu refreshes
        // and disables the button. With gold exactly equal to the cost, healing leaves 0 gold and
        // full health.
        stats.m_Gold = healer - 1;
        EngineLoop.RunFrame();
        Assert.False(Shell.Find("FTKUI/uiTownServiceMenu/m_EntryRoot/Healer").GetComponent<UnityEngine.UI.Button>().interactable);
        stats.m_Gold = healer;
        EngineLoop.RunFrame();
        gShell.Execute("click FTKUI/uiTownServiceMenu/m_EntryRoot/Healer");
        Assert.Equal(0, stats.m_Gold);
        Assert.Equal(stats.MaxHealth, stats.m_HealthCurrent);

        Assert.Equal(VisualParams.Instance.m_NewShopIconRound, town.m_NewShopCounter);
        // One EndTurn per character makes a full round. After it, the new-shop counter has dropped
        // by one (never below 0) and the pipe upgrade stock is back to its starting value.
        for (int i = 0; i < FTKHub.Instance.m_CharacterOverworlds.Count; ++i)
        {
            gShell.Execute("GameFlowMC EndTurn");
        }
        Assert.Equal(System.Math.Max(VisualParams.Instance.m_NewShopIconRound - 1, 0), town.m_NewShopCounter);
        Assert.Equal(stock, town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade));
    }

    [Fact]
    public void TheMarketShowsItsPipeUpgradeAsTheCharactersNextPipe()
    {
        Scene.World();
        Visit(Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town));
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnVisitShop");
        // Each pair is a fitted pipe and the icon the shop should show: None → pipe1, pipe1 →
        // pipe2, and pipe3 → pipe3, since there is no pipe after pipe3. Refresh and a frame run
        // are both needed before the icon is read.
        foreach ((FTK_pipe.ID pipe, FTK_itembase.ID shown) in new[] { (FTK_pipe.ID.None, FTK_itembase.ID.pipe1), (FTK_pipe.ID.pipe1, FTK_itembase.ID.pipe2), (FTK_pipe.ID.pipe3, FTK_itembase.ID.pipe3) })
        {
            Cow.m_CharacterStats.m_Pipe = pipe;
            uiBuyMenuHud.Instance.Refresh();
            EngineLoop.RunFrame();
            Assert.Equal(shown, Shell.Find("FTKUI/uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#0").GetComponent<uiItemIcon>().m_ItemName);
        }
        // m_Pipe is still pipe3 from the last pair, so GetNextPipe reports None.
        Assert.Equal(FTK_pipe.ID.None, FTK_pipeDB.GetDB().GetNextPipe(Cow));
    }

    [Fact]
    public void BuyAndEquipOnThePipeIconPaysItsPriceTakesTheUpgradeAndFitsThePipeThenTheNextPipeIsSoldOut()
    {
        Scene.World();
        MiniHexTown town = Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town);
        Visit(town);
        CharacterStats stats = Cow.m_CharacterStats;
        stats.m_Gold = 100;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnVisitShop");
        gShell.Execute("rightclick FTKUI/uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#0");
        gShell.Execute("click FTKUI/m_PopupMenu/m_DisplayRoot/BuyEquip");
        // The literal 60 is the base price, scaled by the town multiplier. Fitting the pipe leaves
        // this town with 0 pipe upgrades in stock.
        Assert.Equal(100 - FTKUtil.Price(60, town.GetCostMultiplier(Cow)), stats.m_Gold);
        Assert.Equal(FTK_pipe.ID.pipe1, stats.m_Pipe);
        Assert.True(Cow.m_Backpack.IsEmpty());
        Assert.Equal(0, town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade));

        uiItemIcon icon = Shell.Find("FTKUI/uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#0").GetComponent<uiItemIcon>();
        // The icon now offers the following pipe with a count of "0", and its BuyEquip entry is
        // not interactable.
        Assert.Equal(FTK_itembase.ID.pipe2, icon.m_ItemName);
        Assert.Equal("0", icon.m_CountText.text);
        gShell.Execute("rightclick FTKUI/uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#0");
        Assert.False(Shell.Find("FTKUI/m_PopupMenu/m_DisplayRoot/BuyEquip").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void ALockedTownShowsItsMessageAndNoMenu()
    {
        Scene.World();
        // The town at index 1 is marked locked, so the visit shows an alert, opens no menu and
        // ends with the FSM in "Done".
        MiniHexTown town = Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town, 1);
        town.m_Locked = true;
        Visit(town);
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
        Assert.Equal("This town is not accessible", FTKUI.Instance.m_MessageAlert.text);
        Assert.Equal("Done", uiLocationMenuDisplay.Instance.m_FSM.ActiveStateName);
    }

    [Fact]
    public void DevotingClaimsTheSanctumAndADevotedCharacterIsRefused()
    {
        Scene.World();
        MiniHexSanctum sanctum = Place<MiniHexSanctum>(MiniHexInfo.MiniHexType.Sanctum);
        CharacterOverworld first = Cow;
        CharacterStats stats = first.m_CharacterStats;
        // Health starts at 1 so the test can prove that devoting restores it to MaxHealth. The
        // global devote count is recorded first so the test can check it rises by exactly one.
        stats.m_HealthCurrent = 1;
        int count = MiniHexSanctum.GetDevoteCount(sanctum.m_ID);
        Visit(sanctum);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnDevote");
        Portrait("takes you as its paragon");
        Assert.True(sanctum.m_SanctumClaimed);
        Assert.Equal(first.m_FTKPlayerID, sanctum.m_DevotedPlayer);
        Assert.Equal(sanctum.m_ID, stats.m_MySanctumID);
        Assert.Equal(stats.MaxHealth, stats.m_HealthCurrent);
        // The awareness modifier is compared at 3 decimal places.
        Assert.Equal(0.05f, stats.m_StatModifiers[FTK_weaponStats2.SkillType.awareness], 3);
        Assert.Equal(count + 1, MiniHexSanctum.GetDevoteCount(sanctum.m_ID));
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);

        // The sanctum's claimed flag is cleared, yet the visit is still refused with a "paragon"
        // alert. This shows the refusal comes from the character already being devoted.
        sanctum.m_SanctumClaimed = false;
        gShell.Execute("uiLocationMenuDisplay ShowLocationMenu");
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
        Assert.Contains("paragon", FTKUI.Instance.m_MessageAlert.text);
    }

    [Fact]
    public void TributeGivesFocusXpAndTheTypesRewardThenTheStatueIsSpent()
    {
        Scene.World();
        MiniHexStoneHero statue = Place<MiniHexStoneHero>(MiniHexInfo.MiniHexType.StoneHero);
        // The statue is forced to the silver type, whose reward the test checks: each character's
        // MaxHealth rises by 3.
        statue.m_StoneHeroType = MiniHexStoneHero.StoneHeroType.StoneHeroSilver;
        CharacterOverworld[] cows = FTKHub.Instance.m_CharacterOverworlds.ToArray();
        CharacterStats stats = Cow.m_CharacterStats;
        stats.m_FocusPoints = 0;
        int[] maxHealth = cows.Select(c => c.m_CharacterStats.MaxHealth).ToArray();
        // The expected XP is the High reward tier of the stage capped for the statue's realm, read
        // before the visit.
        int xp = GameDefinition.Instance.GetCappedStage(statue.m_HexLand.GetRealm()).GetXpReward(GameStage.GenericRewardTier.High);
        Visit(statue);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnPayTribute");
        Portrait("accepts your tribute");
        Assert.Equal(stats.MaxFocus, stats.m_FocusPoints);
        Assert.Equal(xp, stats.m_PlayerXP);
        Assert.All(cows.Select((c, i) => c.m_CharacterStats.MaxHealth - maxHealth[i]), gain => Assert.Equal(3, gain));
        Assert.True(statue.m_Deactivated);
        // Both the statue tribute counter and the player statistic read 1 after a single tribute
        // in a fresh world. Visiting the spent statue again opens no menu.
        Assert.Equal(1, MiniHexStoneHero.GetStoneHeroTributeCount());
        Assert.Equal(1, StatsAchievements.StatsAchievements.GetPlayerStatistic(FTK_statistic.ID.STAT_HERO_STATUES_TRIBUTED).Value);

        gShell.Execute("uiLocationMenuDisplay ShowLocationMenu");
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void AtAShoreTownACharacterWithABoatIsOfferedTheLaunch()
    {
        Scene.World();
        MiniHexTown town = Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town, 2);
        CharacterOverworld cow = Cow;
        // A small boat in the backpack makes the shore town at index 2 offer a launch prompt
        // instead of its menu. Answering yes uses up the boat item and leaves the character on a
        // water hex whose POI is a MiniHexBoat.
        cow.AddItemToBackpack(FTK_itembase.ID.boatSmall, false);
        Visit(town);
        Assert.True(FTKUI.Instance.m_GlobalMessage.gameObject.activeSelf);
        Assert.Contains("Launch your", FTKUI.Instance.m_GlobalMessage.m_Message.text);
        gShell.Execute("FTKUI/m_GlobalMessage OnYes");
        Assert.False(cow.HasInventoryItem(FTK_itembase.ID.boatSmall));
        Assert.True(cow.m_HexLand.IsWater());
        Assert.IsType<MiniHexBoat>(cow.m_HexLand.m_POI);
        Assert.Equal("Done", uiLocationMenuDisplay.Instance.m_FSM.ActiveStateName);
    }

    static MiniHexUtility Utility(FTK_utility.ID _id)
    {
        // LINQ's First throws if the scene has no utility with this ID.
        return GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Utility).Cast<MiniHexUtility>().First(u => u.m_ID == _id);
    }

    [Fact]
    public void PortSellsBoatsAndRepairsAndReclaimsThem()
    {
        Scene.World();
        MiniHexUtility port = Utility(FTK_utility.ID.Port);
        CharacterStats stats = Cow.m_CharacterStats;
        // Gold goes 300 → 200 for the small boat and then → 180 for the repair, so the boat costs
        // 100 and the repair costs 20 at this port.
        stats.m_Gold = 300;
        Visit(port);
        Assert.Equal(new[] { "OnPurchaseBoat", "OnUtilityService" }, MenuEntries());
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnPurchaseBoat");
        gShell.Execute("click FTKUI/uiBuyMenuHud/m_EntryRoot/boatSmall");
        Assert.Equal(200, stats.m_Gold);
        Assert.True(Cow.HasInventoryBoatItem());
        gShell.Execute("click FTKUI/uiBuyMenuHud/Close");

        stats.m_BoatHealth = 1;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnUtilityService");
        gShell.Execute("click FTKUI/uiTownServiceMenu/m_EntryRoot/BoatRepair");
        Assert.Equal(180, stats.m_Gold);
        Assert.Equal(stats.m_BoatMaxHealth, stats.m_BoatHealth);
        // The boat item is removed by hand before the reclaim, and the character still has no boat
        // item afterwards.
        Cow.RemoveItemFromBackpack(FTK_itembase.ID.boatSmall);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnUtilityService");
        gShell.Execute("click FTKUI/uiTownServiceMenu/m_EntryRoot/BoatReclaim");
        Assert.False(Cow.HasInventoryBoatItem());
    }

    [Fact]
    public void AWreckPutsTheCrewAshoreDetachesTheBoatTellsOfItAndOnlyItsOwnerReclaimsABoat()
    {
        Scene.World();
        CharacterOverworld owner = Cow;
        CharacterOverworld mate = FTKHub.Instance.m_CharacterOverworlds.Find(_c => _c != owner);
        owner.AddItemToBackpack(FTK_itembase.ID.boatSmall, false);
        Visit(Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town, 2));
        gShell.Execute("FTKUI/m_GlobalMessage OnYes");
        // The boat POI is captured before the wreck. BreakShip destroys it, and Unity's overloaded
        // == then makes the stored reference compare equal to null.
        MiniHexBoat boat = (MiniHexBoat)owner.m_HexLand.m_POI;
        HexLand sea = owner.m_HexLand;
        // The mate is snapped onto the same sea hex, using the hex's parent and own index, so that
        // the wreck puts both characters ashore together.
        gShell.Execute(mate.name + " SnapToRPC " + sea.m_ParentIndex + " " + sea.m_Index + " true false");
        gShell.Execute(owner.name + " BreakShip");
        Assert.True(owner.m_HexLand.IsShore());
        Assert.Same(owner.m_HexLand, mate.m_HexLand);
        Assert.Null(sea.m_POI);
        Assert.True(boat == null);
        // After the wreck, no shore hex has its sphere collider enabled.
        Assert.False(GameLogic.Instance.m_AllShoreHexes.Exists(_h => _h.GetComponent<SphereCollider>().enabled));
        Portrait("Your boat is wrecked");

        MiniHexUtility port = Utility(FTK_utility.ID.Port);
        // Each character's turn is reached in turn, the mate first and then the owner. The
        // do-while ends at least one turn even when that character is already current, and
        // WaitRound on both sides of EndTurn lets the turn change settle. Only the owner gets a
        // boat back from the reclaim.
        foreach (CharacterOverworld cow in new[] { mate, owner })
        {
            do
            {
                Scene.WaitRound(gShell);
                gShell.Execute("GameFlowMC EndTurn");
                Scene.WaitRound(gShell);
            }
            while (Cow != cow);
            Visit(port);
            gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnUtilityService");
            gShell.Execute("click FTKUI/uiTownServiceMenu/m_EntryRoot/BoatReclaim");
            Assert.Equal(cow == owner, cow.HasInventoryBoatItem());
        }
    }

    [Fact]
    public void TheNightMarketOpensOnlyAtNight()
    {
        Scene.World();
        MiniHexUtility market = Utility(FTK_utility.ID.NightMarket);
        Visit(market);
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
        Assert.Contains("closed during the day", FTKUI.Instance.m_MessageAlert.text);

        // Turns are ended until it is night. The first visit in daylight showed the market as
        // closed, with no menu.
        while (!FTKHub.Instance.m_TimeOfDayProperties.IsItNight())
        {
            Scene.WaitRound(gShell);
            gShell.Execute("GameFlowMC EndTurn");
        }
        Visit(market);
        Assert.Equal(new[] { "OnEnterNightMarket" }, MenuEntries());
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnEnterNightMarket");
        // The market's buy menu is bound to the current character and lists at least one entry.
        Assert.Same(Cow, uiBuyMenuHud.Instance.m_Cow);
        Assert.NotEmpty(Shell.Find("FTKUI/uiBuyMenuHud/m_EntryRoot").transform.Cast<Transform>());
    }

    [Fact]
    public void TheKrakenWardMakesItsRadiusImmune()
    {
        Scene.World();
        MiniHexUtility ward = Utility(FTK_utility.ID.KrakenWard);
        // The ward's effect object is active only until the ward is activated.
        Assert.True(ward.m_ActiveFx.activeSelf);
        Visit(ward);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnActivateKrakenWard");
        System.Collections.Generic.List<HexLand> range = new System.Collections.Generic.List<HexLand>();
        // Every hex within m_KrakenWardRadius of the ward becomes kraken-immune, and every other
        // hex on the board stays non-immune.
        ward.m_HexLand.GetRange(GameFlow.Instance.m_KrakenWardRadius, HexLand.SelectType.All, range);
        Assert.All(range, hex => Assert.True(hex.m_KrakenImmune));
        Assert.All(GameStart.Instance.m_Board.GetComponentsInChildren<HexLand>().Except(range), hex => Assert.False(hex.m_KrakenImmune));
        Assert.True(ward.m_UtilityActivated);
        Assert.False(ward.m_ActiveFx.activeSelf);
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheStoneTableTakesMaxHealthThenOffersARewardChoice()
    {
        Scene.World();
        CharacterStats stats = Cow.m_CharacterStats;
        int maxHealth = stats.MaxHealth;
        MiniHexUtility table = Utility(FTK_utility.ID.StoneTable);
        Visit(table);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnUseStoneTable");
        // Using the table lowers MaxHealth by exactly 20 and deactivates it. After the half-second
        // wait, the first reward button is clicked, and the menu FSM ends in "Shutdown" rather
        // than "Done".
        Assert.Equal(maxHealth - 20, stats.MaxHealth);
        Assert.True(table.m_Deactivated);
        gShell.Execute("wait 0.5");
        gShell.Execute("click FTKUI/m_ChooseRewardMenu/m_DisplayRoot/m_ChooseRewardButton(Clone)#0");
        Assert.Equal("Shutdown", uiLocationMenuDisplay.Instance.m_FSM.ActiveStateName);
    }

    [Fact]
    public void TheLighthouseRevealsAndEndsTheTurn()
    {
        Scene.World();
        CharacterOverworld cow = Cow;
        MiniHexUtility lighthouse = Utility(FTK_utility.ID.Lighthouse);
        Visit(lighthouse);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnActivateLightHouse");
        System.Collections.Generic.List<HexLand> range = new System.Collections.Generic.List<HexLand>();
        // The revealed area is the spell reveal radius plus 3. Activating the lighthouse also ends
        // the turn, so the current character changes.
        lighthouse.m_HexLand.GetRange(GameLogic.Instance.m_SpellRevealRadius + 3, HexLand.SelectType.All, range);
        Assert.All(range, hex => Assert.True(hex.m_IsRevealed));
        Assert.False(cow.m_CharacterStats.m_IsMyTurn);
        Assert.NotSame(cow, Cow);
    }

    [Fact]
    public void EnteringAPortalMovesTheCharacterToItsPairAfterTheDelay()
    {
        Scene.World();
        CharacterOverworld cow = Cow;
        MiniHexPortal portal = Place<MiniHexPortal>(MiniHexInfo.MiniHexType.Portal);
        Visit(portal);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnEnterPortal");
        // Half a second after entering, the character is still on the portal hex. By the end of
        // the second half-second it stands on the paired destination hex.
        gShell.Execute("wait 0.5");
        Assert.Same(portal.m_HexLand, cow.m_HexLand);
        gShell.Execute("wait 0.5");
        Assert.Same(portal.m_PortalDestination, cow.m_HexLand);
        Assert.False(uiLocationMenuDisplay.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void RestingOrMeditatingAtASafeCampEndsTheTurnAndTheRestHealsWhenTheNextTurnBegins()
    {
        Scene.World();
        MiniHexSafeCamp camp = Place<MiniHexSafeCamp>(MiniHexInfo.MiniHexType.SafeCamp);
        CharacterOverworld first = Cow;
        first.m_CharacterStats.m_HealthCurrent = 2;
        Visit(camp);
        Assert.Equal(new[] { "OnRest", "OnMeditate" }, MenuEntries());
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnRest");
        // Resting only queues the heal: m_InnQue becomes 1 and the turn passes, but health stays
        // at 2 until the resting character's next turn begins.
        Assert.Equal(1, first.m_CharacterStats.m_InnQue);
        Assert.NotSame(first, Cow);

        CharacterOverworld second = Cow;
        second.m_CharacterStats.m_FocusPoints = 0;
        Visit(camp);
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnMeditate");
        // Meditating fills focus at once and also passes the turn.
        Assert.Equal(second.m_CharacterStats.MaxFocus, second.m_CharacterStats.m_FocusPoints);
        Assert.NotSame(second, Cow);
        Assert.False(second.m_CharacterStats.m_IsMyTurn);

        Assert.Equal(2, first.m_CharacterStats.m_HealthCurrent);
        // Turns are ended at most three times, stopping early once it is the first character's
        // turn again. At that point the queued rest has healed to MaxHealth and reset m_InnQue to
        // 0.
        for (int i = 0; i < 3 && !first.m_CharacterStats.m_IsMyTurn; ++i)
        {
            gShell.Execute("GameFlowMC EndTurn");
            Scene.WaitRound(gShell);
        }
        Assert.Equal(first.m_CharacterStats.MaxHealth, first.m_CharacterStats.m_HealthCurrent);
        Assert.Equal(0, first.m_CharacterStats.m_InnQue);
    }
}
