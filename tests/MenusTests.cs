/*
 * Drives the encounter, revival, reward-choice, portrait-message and combat menus of a built world
 * through Shell command lines, clicks and simulated waits, then reads the scene singletons. Most
 * tests start from AtTheCultDevice, which puts the party on one hex and points the encounter
 * menu's continuation at the movement FSM, so closing a menu moves that FSM on. Assertions read
 * the offscreen "Encounter" camera, the menu panels and the movement FSM's active state. The order
 * of Run lines therefore matters: panel buttons are clicked only after the zoom wait, and reward
 * choices are clicked by their button index.
 */
using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class MenusTests
{
    const string c_Menu = "uiEncounterMenu/m_MainPanel/";
    /// <summary>
    /// Panel buttons are addressed by path under this root, for example c_Panels +
    /// "m_ServicePanel/m_ButtonRoot/Leave".
    /// </summary>
    const string c_Panels = c_Menu + "m_SlotAndPanelRoot/m_SubPanels/";
    /// <summary>
    /// Reward choices are cloned buttons. The tests add "#n" to pick one; in the combat revive test
    /// n is the character's index in m_CharacterOverworlds.
    /// </summary>
    const string c_Choices = "FTKUI/m_ChooseRewardMenu/m_DisplayRoot/m_ChooseRewardButton(Clone)";
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own shell.
    /// </summary>
    readonly Shell m_Shell = new Shell();

    /// <summary>
    /// These are looked up on every access, so they follow the scene that the current test built.
    /// </summary>
    static uiEncounterMenu Menu { get { return Object.FindObjectOfType<uiEncounterMenu>(); } }
    static PlayMakerFSM MovementFSM { get { return Movement.Instance.m_MovementFSM; } }
    /// <summary>
    /// The character GameLogic reports as current; it changes as turns pass.
    /// </summary>
    static CharacterOverworld Cow { get { return GameLogic.Instance.GetCurrentCOW(); } }

    void Run(params string[] _lines)
    {
        foreach (string line in _lines)
        {
            m_Shell.Execute(line);
        }
    }

    /// <summary>
    /// A new game with the party on the cult device's hex and the movement FSM waiting on the encounter menu.
    /// </summary>
    void AtTheCultDevice()
    {
        // Snaps all three players onto hex 1 3, the cult device's hex.
        Scene.World();
        for (int i = 1; i <= 3; ++i)
        {
            Run("Player" + i + " SnapToRPC 1 3 false true");
        }
        // Points the menu's continuation at the movement FSM, so leaving the menu drives that FSM
        // into finishedPOI.
        Run("uiEncounterMenu m_ContinueFSM FTKHub/m_Movement/m_MovementFSM");
    }

    [Fact]
    public void EncounterMenuMarksThePlaceKnownShowsItsPictureOpensItsPanelAfterTheZoomAndLeaveFinishesTheEncounter()
    {
        AtTheCultDevice();
        MiniEncounter device = (MiniEncounter)Cow.GetPOI();
        Assert.False(device.m_Known);
        // Opening the menu marks the place as known, starts the 600x400 offscreen camera on the
        // place's mesh and shows the service panel. The panel's buttons stay hidden until the zoom
        // finishes.
        Run("uiEncounterMenu EnableMenu");
        Assert.True(device.m_Known);
        // Asking for the same key and size returns the camera the menu is rendering with, so its
        // texture is the one shown in m_PoiImage.
        OffscreenCamera cam = OffscreenCamManager.Instance.GetOSC("Encounter", 600, 400);
        Assert.True(cam.m_IsRendering);
        Assert.Equal("MiniEncounter", cam.m_TargetObject.GetComponent<MeshRenderer>().material.name);
        Assert.Same(cam.m_RenderTexture, Menu.m_PoiImage.texture);
        Assert.True(Menu.m_ServicePanel.gameObject.activeInHierarchy);
        Assert.False(Menu.m_ServicePanel.m_ButtonRoot.gameObject.activeSelf);

        // After 0.5 s of simulated time the zoom has finished and the Leave button can be clicked.
        Run("wait 0.5");
        Assert.True(Menu.m_ServicePanel.m_ZoomFinished);
        Run("click " + c_Panels + "m_ServicePanel/m_ButtonRoot/Leave");
        // Leave moves the movement FSM into finishedPOI, hides the main panel and stops the
        // camera.
        Assert.Equal("finishedPOI", MovementFSM.ActiveStateName);
        Assert.False(Menu.m_MainPanel.activeSelf);
        Assert.False(cam.m_IsRendering);
    }

    [Fact]
    public void EncounterMenuShowsThePictureOfEveryKindOfPlaceAndLeaveClosesItAtTheDeadAdventurersPanel()
    {
        Scene.World();
        // Each entry is "x y Kind": the hex to snap to, then the material name expected on the
        // rendered place.
        foreach (string place in new[] { "1 1 DeadAdventurer", "1 6 Dungeon", "1 4 Town", "0 7 AlluringPool", "0 2 SafeCamp" })
        {
            string[] at = place.Split(' ');
            // The continuation is set again on each pass, then the current character is snapped to
            // the hex and the menu is opened.
            Run("uiEncounterMenu m_ContinueFSM FTKHub/m_Movement/m_MovementFSM", Cow.name + " SnapToRPC " + at[0] + " " + at[1] + " false true", "uiEncounterMenu EnableMenu");
            OffscreenCamera cam = OffscreenCamManager.Instance.GetOSC("Encounter", 600, 400);
            Assert.Equal(at[2], cam.m_TargetObject.GetComponent<MeshRenderer>().material.name);
            Assert.Same(cam.m_RenderTexture, Menu.m_PoiImage.texture);
            // Only the dead adventurer's panel is closed with its own Leave button, after the zoom
            // wait. The other places close through DisableMenu, and both paths must hide the panel
            // and stop the camera.
            if (at[2] == "DeadAdventurer")
            {
                Assert.True(Menu.m_DeadAdventurerPanel.gameObject.activeInHierarchy);
                Run("wait 0.5", "click " + c_Panels + "m_DeadAdventurerPanel/m_ButtonRoot/Leave");
            }
            else
            {
                Run("uiEncounterMenu DisableMenu");
            }
            Assert.False(Menu.m_MainPanel.activeSelf);
            Assert.False(cam.m_IsRendering);
        }
    }

    [Fact]
    public void RevivalMenuWarnsOfPermadeathOnlyWithAnEmptyLifePoolAndReviveBringsTheFallenBack()
    {
        AtTheCultDevice();
        CharacterOverworld fallen = FTKHub.Instance.m_CharacterOverworlds.Find(_c => _c != Cow);
        // With a life pool of 0 and one character waiting to respawn, the revival panel opens with
        // the permadeath warning.
        Run("GameFlow SetLifePool 0", fallen.name + " m_WaitForRespawn true", "uiEncounterMenu EnableMenuRevival");
        Assert.True(Menu.m_RevivalPanel.gameObject.activeInHierarchy);
        Assert.True(Menu.m_WarningPopup.gameObject.activeSelf);

        // With 2 lives in the pool the warning stays hidden.
        Run("GameFlow SetLifePool 2", "uiEncounterMenu EnableMenuRevival", "wait 0.5");
        Assert.False(Menu.m_WarningPopup.gameObject.activeSelf);
        Run("click " + c_Panels + "m_RevivalPanel/m_ButtonRoot/Revive");
        // Revive opens the choice menu listing the fallen; the first button carries the fallen
        // character's name.
        Assert.Equal(fallen.m_CharacterStats.m_CharacterName, Shell.Find(c_Choices + "#0/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        // Picking the character clears its respawn wait and moves the FSM into reviveFinished.
        Run("click " + c_Choices + "#0", "wait 0.5");
        Assert.False(fallen.m_WaitForRespawn);
        Assert.Equal("reviveFinished", MovementFSM.ActiveStateName);

        // Every character is moved to hex 0 6, which holds no place. The revival panel still opens
        // there, and DisableMenu closes it with the camera stopped.
        foreach (CharacterOverworld cow in FTKHub.Instance.m_CharacterOverworlds)
        {
            Run(cow.name + " SnapToRPC 0 6 false true");
        }
        Assert.Null(Cow.m_HexLand.m_POI);
        Run(fallen.name + " m_WaitForRespawn true", "uiEncounterMenu EnableMenuRevival");
        Assert.True(Menu.m_RevivalPanel.gameObject.activeInHierarchy);
        Run("uiEncounterMenu DisableMenu");
        Assert.False(Menu.m_MainPanel.activeSelf);
        Assert.False(OffscreenCamManager.Instance.GetOSC("Encounter", 600, 400).m_IsRendering);
    }

    [Fact]
    public void ChooseRewardOffersTheTableChoicesAndAppliesThePickedOneThenTheTurnGoesOn()
    {
        AtTheCultDevice();
        // UseChooseRewardMenu takes a reward table and a character name. For CultDevice1, button 1
        // reads "+5 Lore" and button 2 adds 0.05 toughness.
        Run("uiEncounterMenu EnableMenu", "wait 0.5", "uiEncounterMenu UseChooseRewardMenu CultDevice1 " + Cow.name);
        Assert.Equal("+5 Lore", Shell.Find(c_Choices + "#1/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Run("click " + c_Choices + "#2");
        Assert.Equal(0.05f, Cow.m_CharacterStats.m_StatModifiers[FTK_weaponStats2.SkillType.toughness]);
        // Picking a reward hides the choice display and finishes the place on the movement FSM.
        Assert.False(FTKUI.Instance.m_ChooseRewardMenu.m_DisplayRoot.gameObject.activeSelf);
        Assert.Equal("finishedPOI", MovementFSM.ActiveStateName);

        // Chaos2 takes effect without a click here: chaos set to 3 ends at 1.
        Run("GameFlow SetChaos 3", "uiEncounterMenu UseChooseRewardMenu Chaos2 " + Cow.name);
        Assert.Equal(1, GameFlow.Instance.m_Chaos);
        Run("uiEncounterMenu UseChooseRewardMenu CultDevice1 " + Cow.name, "click " + c_Choices + "#1");
        // Lore from a reward goes to the pending points, not to the total.
        Assert.Equal(5, LorePersistence.Instance.m_PendingLorePoints);
        // In FishMarket, choice 0 adds a life (1 becomes 2) and choice 1 shows "+Prismatic Fish"
        // on the character's HUD.
        Run("GameFlow SetLifePool 1", "uiEncounterMenu UseChooseRewardMenu FishMarket " + Cow.name, "click " + c_Choices + "#0");
        Assert.Equal(2, GameFlow.Instance.m_LifePool);
        Run("uiEncounterMenu UseChooseRewardMenu FishMarket " + Cow.name, "click " + c_Choices + "#1");
        Assert.Equal("+Prismatic Fish", Cow.m_UIPlayMainHud.m_HudText.text);
    }

    [Fact]
    public void TownMenuListsVisitedTownsRespawnsOrTeleportsThereAndDecliningATeleportResumesWithFalse()
    {
        AtTheCultDevice();
        Run("Player1 SnapToRPC 0 4 false true", Cow.name + " SnapToRPC 1 3 false false");
        object result = null;
        uiChooseRewardMenu menu = FTKUI.Instance.m_ChooseRewardMenu;
        // A value continuation records whatever the menu resumes with.
        menu.InitializeTownTeleport(Cow, new ContinueFSM(_v => result = _v));
        // Declining the global prompt resumes the continuation with false.
        Run("FTKUI/m_GlobalMessage OnNo");
        Assert.Equal(false, result);

        menu.InitializeTownTeleport(Cow, new ContinueFSM(_v => result = _v));
        // Accepting lists the towns with Cancel last; picking a town resumes with true and puts
        // the character on the start POI.
        Run("FTKUI/m_GlobalMessage OnYes");
        Assert.Equal("Plainsford", Shell.Find(c_Choices + "#0/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Cancel", Shell.Find(c_Choices + "#1/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Run("click " + c_Choices + "#0");
        Assert.Equal(true, result);
        Assert.Same(FTKHub.Instance.m_StartPOI, Cow.GetPOI());

        CharacterOverworld fallen = Shell.Find("Player3").GetComponent<CharacterOverworld>();
        // InitializeTownRespawn takes the fallen character and a continuation path. Picking the
        // town clears the respawn wait and places the character on the start POI.
        Run("Player3 SnapToRPC 1 3 false false", "Player3 m_WaitForRespawn true", "FTKUI/m_ChooseRewardMenu InitializeTownRespawn Player3 FTKHub/m_Movement/m_MovementFSM");
        Run("click " + c_Choices + "#0", "wait 0.5");
        Assert.False(fallen.m_WaitForRespawn);
        Assert.Same(FTKHub.Instance.m_StartPOI, fallen.GetPOI());
    }

    [Fact]
    public void PortraitMessageShowsAfterTheDelayOkayRunsTheCallbackAndHidesItAndItClosesByHand()
    {
        Scene.World();
        uiPortraitMessageHud hud = MessagePresenter.Instance.m_PortraitMessageHud;
        bool closed = false;
        // The message is queued but opens after a delay: it is still closed at once and open after
        // 0.3 s.
        MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(() => closed = true), MessageCoordinator.MessageType.GeneralPortraitMsg,
            FTK_talkingHead.ID.narrator, new OnlineText("STR_newDayBegun"));
        Assert.False(hud.IsMessagePanelOpen());
        Run("wait 0.3");
        Assert.True(hud.IsMessagePanelOpen());
        Assert.Equal("A new day has begun", hud.m_Message.text);
        // Clicking the HUD closes it, and the callback has run by the time it is closed.
        Run("wait 0.3", "click MessagePresenter/m_PortraitMessageHud", "wait 0.2");
        Assert.True(closed);
        Assert.False(hud.IsMessagePanelOpen());

        closed = false;
        // Opening directly with a zero delay gives a fully open panel after 0.5 s.
        hud.InitializeMessage(FTK_talkingHeadDB.Get(FTK_talkingHead.ID.narrator), "Hark", () => closed = true, 0f, false, false, null, string.Empty);
        Run("wait 0.5");
        Assert.True(hud.m_IsFullyOpened);
        // CloseManually hides the panel without running the callback.
        Run("MessagePresenter/m_PortraitMessageHud CloseManually", "wait 0.2");
        Assert.False(hud.IsMessagePanelOpen());
        Assert.False(closed);
    }

    [Fact]
    public void EquipWeaponInCombatOffersTheCarriedWeaponsAndEquipsThePickedOne()
    {
        Scene.World();
        string other = FTKHub.Instance.m_CharacterOverworlds.Find(_c => _c != Cow).name;
        // Gives the current character a sword and puts it in combat on its own turn. The equip
        // menu is then opened with an "accept:" continuation path.
        Run(Cow.name + " AddItemToBackpack bladeSword true", Cow.name + " SetInCombat true", Cow.name + " SetIsCombatTurn true",
            "FTKUI/m_ChooseRewardMenu InitializeEquipWeaponCombat " + Cow.name + " accept:FTKHub/m_Movement/m_MovementFSM");
        Assert.Equal("Sword", Shell.Find(c_Choices + "#0/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Cancel", Shell.Find(c_Choices + "#1/m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Run("click " + c_Choices + "#0");
        // Picking the weapon puts it in the right hand and takes it out of the backpack.
        Assert.True(Cow.m_PlayerInventory.Get(PlayerInventory.ContainerID.RightHand).ContainsKey(FTK_itembase.ID.bladeSword));
        Assert.False(Cow.HasInventoryItem(FTK_itembase.ID.bladeSword));

        // The other character carries no weapon, so Cancel is the only button and the path without
        // an index finds it.
        Run("FTKUI/m_ChooseRewardMenu InitializeEquipWeaponCombat " + other + " accept:FTKHub/m_Movement/m_MovementFSM");
        Assert.Equal("Cancel", Shell.Find(c_Choices + "/m_Text").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void CombatReviveBringsTheFallenFighterBackToItsPlaceAndRunsTheContinuation()
    {
        Scene.World();
        CharacterOverworld fallen = FTKHub.Instance.m_CharacterOverworlds.Find(_c => _c != Cow);
        // The body is moved off its place first; the revive must reset its local position to zero.
        Transform body = fallen.m_CurrentDummy.m_EventListener.transform;
        body.localPosition = new Vector3(0.5f, -0.2f, 0.0f);
        bool revived = false;
        FTKUI.Instance.m_ChooseRewardMenu.InitializeCombatRevive(Cow, new ContinueFSM(() => revived = true));
        // Buttons follow the order of m_CharacterOverworlds, so the fallen character's index picks
        // its button.
        int index = FTKHub.Instance.m_CharacterOverworlds.IndexOf(fallen);
        Run("click " + c_Choices + "#" + index, "wait 0.1");
        Assert.True(revived);
        Assert.True(fallen.m_CurrentDummy.m_IsAlive);
        Assert.True(fallen.m_CharacterStats.m_IsInCombat);
        Assert.Equal(Vector3.zero, body.localPosition);
    }

    [Fact]
    public void FleeingLeavesForANeighbouringLandHexWithNoPlaceOnIt()
    {
        Scene.World();
        HexLand from = Cow.m_HexLand;
        bool finished = false;
        // With the third flag set, finishing the encounter makes the character flee. After 0.1 s
        // it stands on a neighbouring land hex with no place, and the continuation has run.
        Cow.EncounterFinish(false, false, true, new ContinueFSM(() => finished = true));
        Run("wait 0.1");
        Assert.True(finished);
        Assert.Contains(Cow.m_HexLand, from.m_Neighbors);
        Assert.False(Cow.m_HexLand.IsWater());
        Assert.Null(Cow.m_HexLand.GetPOI());
    }

    [Fact]
    public void AnAttackMoveEndsOnTheHexFoughtOnOrAboardTheBoatItSetOutFromFacingItsStartLook()
    {
        Scene.World();
        CharacterOverworld cow = Cow;
        HexLand fought = cow.m_HexLand;
        bool finished = false;
        // In Attack mode with all flags false, the character stays on the hex it fought on.
        Run(cow.name + " m_MovementMode Attack");
        cow.EncounterFinish(false, false, false, new ContinueFSM(() => finished = true));
        Run("wait 0.1");
        Assert.True(finished);
        Assert.Same(fought, cow.m_HexLand);

        // Gives the character a small boat, snaps it to 2 4, opens the location menu and answers
        // yes to the prompt.
        Run(cow.name + " AddItemToBackpack boatSmall true", cow.name + " SnapToRPC 2 4 true true", "uiLocationMenuDisplay ShowLocationMenu", "FTKUI/m_GlobalMessage OnYes");
        HexLand boatHex = cow.m_HexLand;
        // Records the boat as the state before the encounter: on a boat, at this hex, looking
        // along Vector3.right.
        cow.m_BoatBeforeEncounter = new CharacterOverworld.BoatBeforeEncounter { m_WasOnBoat = true, m_WasBoatHex = boatHex.GetHexLandID(), m_StartLook = Vector3.right };
        // A free sea neighbour stands in for the place of an encounter at sea. Finishing must
        // bring the character back to the boat hex, in its player list, facing right within 0.001.
        HexLand sea = boatHex.m_Neighbors.Find(_h => _h.m_Type == HexLand.Type.Sea && _h.m_POI == null);
        cow.SnapTo(sea, true, false);
        finished = false;
        cow.EncounterFinish(false, false, false, new ContinueFSM(() => finished = true));
        Run("wait 0.1");
        Assert.True(finished);
        Assert.Same(boatHex, cow.m_HexLand);
        Assert.Contains(cow, boatHex.m_PlayersInHex);
        Assert.True(Vector3.Distance(Vector3.right, cow.transform.forward) < 0.001f);
    }

    [Fact]
    public void TheEncounterMenuShowsTextsNotKeysAtEveryPlaceForEveryMiniEncounterAndOnTheRevivalPanel()
    {
        AtTheCultDevice();
        Run("uiEncounterMenu EnableMenu");
        Assert.Equal("Cult Device", Menu.m_PoiName.text);
        MiniEncounter device = (MiniEncounter)Cow.GetPOI();
        foreach (FTK_miniEncounter row in FTK_miniEncounterDB.GetDB().m_Array)
        {
            // Each row's ID is turned into its int index in the DB and cast to the device type.
            // None of the title, top or bottom texts may still hold an untranslated "STR_" key.
            device.m_Type = (FTK_miniEncounter.ID)FTK_miniEncounterDB.GetDB().GetIntFromID(row.m_ID);
            MiniHexInfo.MenuPOIDisplayValues display = device.GetMenuDisplayValues();
            Assert.DoesNotContain("STR_", display.m_Title + display.m_Top + display.m_Bottom);
        }
        // The same check runs for every place in every mini-hex list.
        foreach (MiniHexInfo poi in GameLogic.Instance.m_MiniHexList.Values.SelectMany(_list => _list))
        {
            MiniHexInfo.MenuPOIDisplayValues display = poi.GetMenuDisplayValues();
            Assert.DoesNotContain("STR_", display.m_Title + display.m_Top + display.m_Bottom);
        }

        CharacterOverworld fallen = FTKHub.Instance.m_CharacterOverworlds.Find(_c => _c != Cow);
        // A life pool of 0 shows the warning popup; a pool of 1 is used to check the flavor popup.
        // Both must be translated.
        Run(fallen.name + " m_WaitForRespawn true", "GameFlow SetLifePool 0", "uiEncounterMenu EnableMenuRevival");
        Assert.Equal("Revive", Menu.m_PoiName.text);
        Assert.DoesNotContain("STR_", Menu.m_WarningPopup.text);
        Run("GameFlow SetLifePool 1", "uiEncounterMenu EnableMenuRevival");
        Assert.DoesNotContain("STR_", Menu.m_FlavorPopup.text);
    }

    [Fact]
    public void ATownRespawnOfTheLastOneAboardLandsTheAirshipBesideTheTown()
    {
        Scene.World();
        // Player1 goes to 0 4, and the airship is placed at 2 5 carrying Player3. Player3 is
        // snapped there and counts as in the air.
        Run("Player1 SnapToRPC 0 4 false true", "AirShip PlaceAt 2 5", "AirShip m_CarryingPlayers Player3", "Player3 SnapToRPC 2 5 true true");
        MiniHexAirShip ship = Object.FindObjectOfType<MiniHexAirShip>();
        CharacterOverworld fallen = Shell.Find("Player3").GetComponent<CharacterOverworld>();
        Assert.True(fallen.IsInAir());
        // Respawning the last passenger at the town lands the airship on a hex next to the
        // character. The ship takes that hex's air slot, 2 5's air slot becomes empty, and the
        // ship is on land.
        Run("Player3 m_WaitForRespawn true", "FTKUI/m_ChooseRewardMenu InitializeTownRespawn Player3 FTKHub/m_Movement/m_MovementFSM", "click " + c_Choices + "#0");
        Assert.Same(FTKHub.Instance.m_StartPOI, fallen.GetPOI());
        Assert.Contains(ship.m_HexLand, fallen.m_HexLand.m_Neighbors);
        Assert.Same(ship, ship.m_HexLand.m_AirPOI);
        Assert.Null(FTKHub.Instance.GetHexLand(new HexLandID(2, 5)).m_AirPOI);
        Assert.True(ship.IsOnLand());
    }
}
