/*
 * Covers starting a game: character creation on the built board, the co-op slot-claiming flow from
 * the title, placing the characters and the first turn, turn and round order through the day–night
 * cycle, revives and town teleports, and OnlineText round trips. Tests build their scene through
 * the Scene helpers and drive the UI with Shell command lines and simulated waits. Assertions then
 * read the GameFlow, FTKHub, GameLogic and UI singletons those scenes set up.
 */
using System.Collections.Generic;
using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void CharacterCreationShowsOneSlotACharacterAfterThePanOnTheBuiltBoard()
    {
        Scene.CharacterCreation();
        uiStartGame start = uiStartGame.Instance;
        // The board is built before creation: the map is ready, the start POI lies in the Plains
        // realm, there are 3 towns, and the camera pan has reached "complete".
        Assert.True(GameFlowMC.Instance.m_IsMapReady);
        Assert.Equal(FTK_realm.ID.Plains, FTKHub.Instance.m_StartPOI.m_HexLand.GetRealm());
        Assert.Equal(3, GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town).Count);
        Assert.True(SelectScreenCamera.Instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("complete"));
        Assert.True(start.m_CreateCharacterRoot.m_UIRoot.gameObject.activeInHierarchy);
        Assert.Equal(start.m_ActualMaxCharCount, start.m_CreateUIs.Count);
        // With one client, every creation slot belongs to the local player.
        Assert.All(start.m_CreateUIs, ui => Assert.Equal(PhotonNetwork.player.ID, ui.m_PhotonID));

        Shell shell = new Shell();
        shell.Execute("Slot0/m_CreateUIPrefab(Clone) SetName Alice");
        shell.Execute("Slot1/m_CreateUIPrefab(Clone) SetClass scholar");
        shell.Execute("Slot2/m_CreateUIPrefab(Clone) Randomize");
        Assert.Equal("Alice", start.m_CreateUIs[0].m_PlayerNameInput.text);
        Assert.Equal("Scholar", start.m_CreateUIs[1].m_ClassName.text);
        shell.Execute("Slot0/m_CreateUIPrefab(Clone) SetReady true");
        shell.Execute("Slot1/m_CreateUIPrefab(Clone) SetReady true");
        // With two of three slots ready, EnterFahrul does not start the game, and the enter button
        // stays hidden until the last slot is ready. Once all are ready, the randomize-party
        // button is disabled.
        start.EnterFahrul();
        Assert.False(start.m_GameStarted);
        Assert.False(start.m_EnterFahrulButton.gameObject.activeSelf);
        shell.Execute("Slot2/m_CreateUIPrefab(Clone) SetReady true");
        Assert.True(start.m_EnterFahrulButton.gameObject.activeSelf);
        Assert.False(start.m_RandomizePartyButton.GetComponent<UnityEngine.UI.Button>().interactable);

        // Setting two unique clients makes the start wait for a ready message. The overworld
        // camera stays off until ClientReadyRPC EnterGameSync arrives and 0.1 s passes.
        shell.Execute("uiStartGame m_UniqueClients 2");
        foreach (string line in new[] { "click m_EnterFahrulButton", "wait 0.6", "uiStartGame StartGame", "wait 1" })
        {
            shell.Execute(line);
        }
        Assert.False(FTKHub.Instance.m_OverworldCamera.gameObject.activeSelf);
        shell.Execute("uiStartGame ClientReadyRPC EnterGameSync");
        shell.Execute("wait 0.1");
        Assert.True(FTKHub.Instance.m_OverworldCamera.gameObject.activeSelf);
    }

    [Fact]
    public void CoopCreationPromptsForSlotsOnTheSlotInputMapUntilEverySlotIsClaimed()
    {
        Scene.Title();
        Shell shell = new Shell();
        List<string> log = new List<string>();
        // Records every log line so the input-map switches can be checked. The handler is removed
        // in finally so it does not keep collecting in later tests.
        Application.LogCallback onLog = (_text, _stack, _type) => log.Add(_text);
        Application.logMessageReceived += onLog;
        try
        {
            // Goes from the title to the game config and sets game type 1 without notification,
            // then calls the change handler by hand. It then creates the game, joins lobby and
            // room, and opens co-op character creation.
            foreach (string line in new[] { "uiStartGame OnPrepareToDie", "wait 0.1", "uiStartGame ShowStartPage", "uiStartGame ShowGameConfig",
                "uiStartGame/m_GameConfig/m_GameType SetValueWithoutNotify 1", "uiStartGame/m_GameConfig OnChangeValueGameType 1", "click uiStartGame/m_GameConfig/m_CreateGame",
                "wait 0.1", "uiStartGame _OnJoinedLobby", "wait 0.1", "uiStartGame _OnJoinedRoom", "uiStartGame ShowCreateCharacterMC", "wait 1.5" })
            {
                shell.Execute(line);
            }
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
        uiCharacterCreateRoot root = uiStartGame.Instance.m_CreateCharacterRoot;
        // Only the Rewired lines are compared: the Default map is disabled, then SelectSlot is
        // enabled, in that order.
        Assert.Equal(new[] { "Rewired: maps Default disabled", "Rewired: maps SelectSlot enabled" }, log.Where(l => l.StartsWith("Rewired")));
        // While slots are unclaimed, only the back and randomize buttons can be selected.
        Assert.Equal(new[] { root.m_BackButton, root.m_RandomizeButton }, root.m_Selectables);
        Assert.True(root.m_CoopButtons.gameObject.activeSelf);

        for (int slot = 0; slot < 3; ++slot)
        {
            shell.Execute("uiStartGame TryClaimNextSlot " + slot + " " + PhotonNetwork.player.ID + " Controller 0");
            // Each claim adds a slot. The co-op buttons stay visible after claims 0 and 1 and hide
            // after the third claim.
            Assert.Equal(slot < 2, root.m_CoopButtons.gameObject.activeSelf);
        }
        Assert.Equal(3, uiStartGame.Instance.m_CreateUIs.Count);
        PhotonNetwork.Disconnect();
    }

    [Fact]
    public void EnteringTheWorldPutsTheCharactersOnTheStartTownAndBeginsTheFirstTurn()
    {
        Scene.World();
        HexLand start = FTKHub.Instance.m_StartPOI.m_HexLand;
        CharacterOverworld[] cows = FTKHub.Instance.m_CharacterOverworlds.ToArray();
        Assert.Equal(3, cows.Length);
        Assert.All(cows, cow => Assert.Same(start, cow.m_HexLand));
        // The start hex lists its players in turn-index order, which matches the order of
        // m_CharacterOverworlds.
        Assert.Equal(cows, start.m_PlayersInHex.OrderBy(c => c.m_FTKPlayerID.TurnIndex));
        FTK_playerGameStart blacksmith = FTK_playerGameStartDB.GetDB().GetEntry(FTK_playerGameStart.ID.blacksmith);
        // The first character starts with the blacksmith's start health and gold.
        Assert.Equal(blacksmith.m_MaxHealth, cows[0].m_CharacterStats.m_HealthCurrent);
        Assert.Equal(blacksmith.m_Gold, cows[0].m_CharacterStats.m_Gold);

        CharacterOverworld first = GameLogic.Instance.GetCurrentCOW();
        // m_StartTurnIndex picks who goes first, and only that character has its turn active.
        Assert.Same(cows[GameFlow.Instance.m_StartTurnIndex], first);
        Assert.True(first.m_CharacterStats.m_IsMyTurn);
        Assert.Equal("Activate", first.m_TurnEngage.ActiveStateName);
        Assert.Single(cows, cow => cow.m_CharacterStats.m_IsMyTurn);
        Assert.False(SelectScreenCamera.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ANewGameStartsWithItsRulesLifePool()
    {
        Scene.World();
        Assert.Equal(6, GameFlow.Instance.m_LifePool);
        Assert.False(GameFlow.Instance.IsPermaDeath);
    }

    [Fact]
    public void EndingEachTurnInOrderEndsTheRoundAndNightTurnsToANewDay()
    {
        Scene.World();
        GameFlow flow = GameFlow.Instance;
        TimeOfDayProperties tod = FTKHub.Instance.m_TimeOfDayProperties;
        Shell shell = new Shell();
        FTKPlayerID[] order = GameFlowMC.Instance.m_PlayerInfos.Select(i => i.m_FTKPlayerID).ToArray();
        // Turns go around from the start index modulo the player count: with 3 players and a start
        // of 2, the order is 2, 0, 1. The round count stays 0 until the last EndTurn of the round.
        for (int turn = 0; turn < order.Length; ++turn)
        {
            CharacterOverworld current = GameLogic.Instance.GetCurrentCOW();
            Assert.Equal(order[(flow.m_StartTurnIndex + turn) % order.Length], current.m_FTKPlayerID);
            Assert.Equal(0, flow.m_RoundCount);
            shell.Execute("GameFlowMC EndTurn");
            Assert.False(current.m_CharacterStats.m_IsMyTurn);
            Assert.Equal("Deactivate", current.m_TurnEngage.ActiveStateName);
            shell.Execute("wait 1");
            Scene.WaitRound(shell);
        }
        Assert.Equal(1, flow.m_RoundCount);
        Assert.Equal(order[flow.m_StartTurnIndex], GameLogic.Instance.GetCurrentCOW().m_FTKPlayerID);
        // Round 1 uses entry 1 of the per-round lighting for sky colour and sun intensity.
        Assert.Equal(tod.m_LightingValuesEachRound[1].SkyColor, RenderSettings.ambientSkyColor);
        Assert.Equal(tod.m_LightingValuesEachRound[1].Intensity, tod.m_Sun.intensity);

        // Through the rest of the day, it is night exactly when TimeIndex reaches the first night
        // index. Rounds till night is the difference floored at 0: first night 4 at time 1 gives
        // 3. No alert shows before the day ends.
        while (flow.m_RoundCount < flow.RoundsPerDay)
        {
            Assert.Equal(flow.TimeIndex >= tod.GetFirstNightIndex(), tod.IsItNight());
            Assert.Equal(System.Math.Max(tod.GetFirstNightIndex() - flow.TimeIndex, 0), tod.GetRoundsTillNight());
            Assert.False(FTKUI.Instance.m_MessageAlert.gameObject.activeSelf);
            Scene.EndRounds(shell, 1);
            shell.Execute("wait 0.5");
        }
        // After RoundsPerDay rounds, TimeIndex wraps to 0 at dawn and the new-day alert is shown.
        Assert.Equal(0, flow.TimeIndex);
        Assert.Equal(TimeOfDayProperties.TimeOfDay.Dawn, tod.m_CurrentTOD);
        Assert.Equal("A new day has begun", FTKUI.Instance.m_MessageAlert.text);
        Assert.True(FTKUI.Instance.m_MessageAlert.gameObject.activeSelf);
    }

    [Fact]
    public void TownAndSanctumRevivesHealOnTheirHexAndTownTeleportsCostMoreEachTime()
    {
        Scene.World();
        GameDifficulty diff = GameFlow.Instance.GameDifficulty;
        CharacterOverworld cow = FTKHub.Instance.m_CharacterOverworlds[0];
        CharacterStats stats = cow.m_CharacterStats;
        // The second town in the list; the character is set up dead, out of focus, poisoned,
        // cursed once and with 100 XP.
        HexLand town = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town)[1].m_HexLand;
        cow.m_WaitForRespawn = true;
        stats.m_HealthCurrent = 0;
        stats.m_FocusPoints = 0;
        stats.SetPoison(2, false, false);
        stats.m_ActiveCurses.Add((FTK_characterModifier.ID)0);
        stats.m_PlayerXP = 100;
        bool done = false;
        // A town respawn clears the wait, moves the character to the town and removes poison and
        // curses. Health becomes round(MaxHealth × revive gain), for example 10 × 0.5 = 5. Focus
        // becomes min(focus gain, max focus), and XP drops by round(100 × town loss).
        cow.RPCAllSelf("RespawnRPC", town.GetHexLandID(), CharacterOverworld.ResurrectionType.Town, new ContinueFSM(() => done = true));
        EngineLoop.RunFrame();
        Assert.True(done);
        Assert.False(cow.m_WaitForRespawn);
        Assert.Same(town, cow.m_HexLand);
        Assert.Equal(0, stats.m_PoisonLvl);
        Assert.Empty(stats.m_ActiveCurses);
        Assert.Equal(FTKUtil.RoundToInt(stats.MaxHealth * diff.m_ReviveMaxHealthGain), stats.m_HealthCurrent);
        Assert.Equal(System.Math.Min(diff.m_ReviveFocusGain, stats.MaxFocus), stats.m_FocusPoints);
        Assert.Equal(100 - FTKUtil.RoundToInt(100 * diff.m_TownRespawnXpLoss), stats.m_PlayerXP);

        MiniHexSanctum sanctum = (MiniHexSanctum)GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Sanctum)[0];
        CharacterOverworld devoted = FTKHub.Instance.m_CharacterOverworlds[1];
        devoted.m_WaitForRespawn = true;
        // A sanctum respawn breaks the sanctum and clears the character's sanctum id in the first
        // frame. The move and the continuation come only after 3 more seconds.
        devoted.m_CharacterStats.m_MySanctumID = sanctum.m_ID;
        done = false;
        devoted.RPCAllSelf("RespawnRPC", sanctum.m_HexLand.GetHexLandID(), CharacterOverworld.ResurrectionType.Sanctum, new ContinueFSM(() => done = true));
        EngineLoop.RunFrame();
        Assert.True(sanctum.m_SanctumBroken);
        Assert.Equal(FTK_sanctumStats.ID.None, devoted.m_CharacterStats.m_MySanctumID);
        EngineLoop.RunSeconds(3.0f);
        Assert.True(done);
        Assert.Same(sanctum.m_HexLand, devoted.m_HexLand);

        // Two teleports, the second ending on the town, make 2 uses. Each use n (from 0) subtracts
        // (mod × 100)^n / 100 from vitality: with mod 0.05 that is 0.01 + 0.05 = 0.06 in total.
        cow.RPCAllSelf("TownTeleport", FTKHub.Instance.m_StartPOI.m_HexLand.GetHexLandID());
        cow.RPCAllSelf("TownTeleport", town.GetHexLandID());
        Assert.Same(town, cow.m_HexLand);
        Assert.Equal(2, cow.m_TownTeleportUses);
        float first = -Mathf.Pow(GameLogic.Instance.m_TownTeleportSkillMod * 100, 0) / 100;
        float second = -Mathf.Pow(GameLogic.Instance.m_TownTeleportSkillMod * 100, 1) / 100;
        // Compared to 5 decimal places, because the float sum may not be exact.
        Assert.Equal(first + second, stats.m_StatModifiers[FTK_weaponStats2.SkillType.vitality], 5);
    }

    [Fact]
    public void TheLastChaosAndQuestFailedTextsSentByAnotherClientAreTheAdventuresOwn()
    {
        Scene.Title();
        // LastChaos and QuestHasFailed carry no payload, and after a serialize round trip they
        // give these fixed sentences.
        OnlineText[] sent = { new OnlineText(new OnlineText.Data(OnlineText.Data.Type.LastChaos, null)), new OnlineText(new OnlineText.Data(OnlineText.Data.Type.QuestHasFailed, null)) };
        Assert.Equal(new[] { "Chaos is at the gates. One more surge and the kingdom falls.", "The quest has failed: chaos has overrun the kingdom." },
            sent.Select(t => ((OnlineText)OnlineText.Deserialize(OnlineText.Serialize(t))).GetText()));
    }

    [Fact]
    public void OnlineTextPartsGiveTheSameTextAfterTheRoundTrip()
    {
        Scene.World();
        CharacterOverworld cow = FTKHub.Instance.m_CharacterOverworlds[0];
        HexLandID town = FTKHub.Instance.m_StartPOI.m_HexLand.GetHexLandID();
        // One text of each kind: a plain key, a place display, a key followed by a character name,
        // an italic format string with realm and item, and a name-gained text.
        OnlineText[] texts =
        {
            new OnlineText("STR_newDayBegun"),
            new OnlineText(new OnlineText.Data(OnlineText.Data.Type.POIDisplay, town, true)),
            new OnlineText(new OnlineText.Data("STR_YouHaveGained"), new OnlineText.Data(OnlineText.Data.Type.CharacterName, cow.m_FTKPlayerID)),
            new OnlineText(new OnlineText.Data("{0} {1}", false, OnlineText.Data.LocTable.None), new OnlineText.Data(OnlineText.Data.Type.RealmDisplay, town),
                new OnlineText.Data(OnlineText.Data.Type.ItemDisplay, FTK_itembase.ID.townTeleport), OnlineText.FormatType.FormatItalic),
            new OnlineText(new OnlineText.Data(OnlineText.Data.Type.CharacterNameGained, cow.m_FTKPlayerID)),
        };
        string[] expected =
        {
            "A new day has begun",
            FTKUI.GetKeyInfoRichText((Color32)VisualParams.Instance.m_ColorTints.m_StoryQuestColor, true, "Plainsford"),
            cow.m_CharacterStats.m_CharacterName + " has gained",
            "<i>Plains Town Teleport</i>\n",
            cow.m_CharacterStats.m_CharacterName + " has gained",
        };
        // The texts must match with the development flag off and on, both directly and after a
        // serialize round trip; the flag is left on at the end.
        FTKVersion.Instance.m_IsDevelopment = false;
        Assert.Equal(expected, texts.Select(t => t.GetText()));
        Assert.Equal(expected, texts.Select(t => ((OnlineText)OnlineText.Deserialize(OnlineText.Serialize(t))).GetText()));
        FTKVersion.Instance.m_IsDevelopment = true;
        Assert.Equal(expected, texts.Select(t => t.GetText()));
    }
}
