/*
 * Plays the world scene and checks the board's hazards and points of interest over rounds. Each
 * test builds its scene with Scene.World, some after seeding UnityEngine.Random so the rolls
 * repeat. It then drives the scene through a Shell with text commands: an object path with a
 * method and arguments, a field and value, wait with seconds, or click with a path. Rounds pass
 * through Scene.EndRounds, and state is read back through GameLogic, FTKHub and the managers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GridEditor;
using UnityEngine;
using Xunit;

public class HazardsTests
{
    static List<MiniHexInfo> POIs(MiniHexInfo.MiniHexType _type)
    {
        return GameLogic.Instance.GetPOIList(_type);
    }

    [Fact]
    public void TheNextRoundsFirstTurnBeginsOnlyOnceTheRoundNoLongerWaits()
    {
        Scene.World();
        Shell shell = new Shell();
        List<CharacterOverworld> cows = FTKHub.Instance.m_CharacterOverworlds;
        CharacterOverworld first = GameLogic.Instance.GetCurrentCOW();
        // Ending every turn but one hands the turn to the last character, so the EndTurn after
        // SetWaitRound is the one that closes the round.
        for (int i = 1; i < cows.Count; ++i)
        {
            shell.Execute("GameFlowMC EndTurn");
        }
        GameLogic.Instance.SetWaitRound();
        shell.Execute("GameFlowMC EndTurn");
        shell.Execute("wait 2.5");
        // The round count moved on to 1, yet with the round waiting no character holds a turn even
        // after 2.5 s.
        Assert.Equal(1, GameFlow.Instance.m_RoundCount);
        Assert.All(cows, cow => Assert.False(cow.m_CharacterStats.m_IsMyTurn));

        GameLogic.Instance.ResumeWaitRound();
        shell.Execute("wait 0.1");
        Assert.Same(first, GameLogic.Instance.GetCurrentCOW());
        Assert.True(first.m_CharacterStats.m_IsMyTurn);
    }

    [Fact]
    public void PoisonHexPoisonsWhoEntersUnlessImmuneAndAgesAwayOverRounds()
    {
        Scene.World();
        Shell shell = new Shell();
        HazardHexManager hazards = GameLogic.Instance.m_HazardHexManager;
        List<CharacterOverworld> cows = FTKHub.Instance.m_CharacterOverworlds;
        Assert.Equal(3, hazards.m_CurrentPoisonCount);
        cows[1].m_CharacterStats.m_Immunities.Add(ProficiencyBase.Category.Poison);

        shell.Execute("Player1 SnapToRPC 0 5 true true");
        shell.Execute("Player2 SnapToRPC 0 1 true true");
        Assert.Equal(1, cows[0].m_CharacterStats.m_PoisonLvl);
        Assert.Equal(0, cows[1].m_CharacterStats.m_PoisonLvl);
        // From 3 to 1 after both snaps, though only Player1, who is not immune, gains a poison
        // level.
        Assert.Equal(1, hazards.m_CurrentPoisonCount);
        shell.Execute("wait 0.5");
        MiniHexPoison aging = (MiniHexPoison)Assert.Single(POIs(MiniHexInfo.MiniHexType.Poison));
        Assert.Null(FTKHub.Instance.GetHexLand(new HexLandID(0, 5)).m_POI);

        // One round ages the remaining hex to lifetime 1 while it still counts; a second drops it
        // from the count and starts its decay, and it leaves the list after the 1.2 s wait.
        Scene.EndRounds(shell, 1);
        Assert.Equal(1, aging.m_LifeTime);
        Assert.Equal(1, hazards.m_CurrentPoisonCount);
        Scene.EndRounds(shell, 1);
        Assert.Equal(0, hazards.m_CurrentPoisonCount);
        Assert.True(aging.m_Decaying);
        shell.Execute("wait 1.2");
        Assert.Empty(POIs(MiniHexInfo.MiniHexType.Poison));
    }

    [Fact]
    public void VolcanoEruptsEveryEruptionRoundsShakingTheCameraAndLightingItsEmptyLandNeighbours()
    {
        UnityEngine.Random.InitState(7);
        Scene.World();
        Shell shell = new Shell();
        MiniHexVolcano volcano = (MiniHexVolcano)Assert.Single(POIs(MiniHexInfo.MiniHexType.Volcano));
        // The private interval between eruptions, read by reflection, lies from m_EruptionMin up
        // to one below m_EruptionMax.
        int eruption = (int)typeof(MiniHexVolcano).GetField("m_Eruption", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(volcano);
        VolcanoManager manager = GameLogic.Instance.m_VolcanoManager;
        Assert.InRange(eruption, manager.m_EruptionMin, manager.m_EruptionMax - 1);
        // Neighbours that can take a fire, worked out before any eruption: passable, land, with no
        // POI and no player.
        List<HexLand> open = volcano.m_HexLand.m_Neighbors.Where(n => n.CanTravel() && n.m_POI == null && !n.IsWater() && n.m_PlayersInHex.Count == 0).ToList();
        Transform cam = FTKHub.Instance.m_OverworldCamera.transform;

        // An eruption may light no fire, so the cycle repeats until one does, failing after five.
        for (int eruptions = 0; POIs(MiniHexInfo.MiniHexType.Fire).Count == 0; ++eruptions)
        {
            Assert.True(eruptions < 5);
            // With an interval of 4, turns 1 to 3 must bring no fire before the fourth erupts.
            for (int round = 1; round < eruption; ++round)
            {
                shell.Execute("GameLogic/m_VolcanoManager UpdateTurn true");
            }
            Assert.Empty(POIs(MiniHexInfo.MiniHexType.Fire));
            shell.Execute("wait 2");
            Vector3 still = cam.position;
            shell.Execute("GameLogic/m_VolcanoManager UpdateTurn true");
            if (POIs(MiniHexInfo.MiniHexType.Fire).Count > 0)
            {
                // Contains runs one frame per check and stops at the first frame where the camera
                // is over 0.01 from its place, so the shake must begin within ten frames.
                Assert.Contains(Enumerable.Range(0, 10), f => { EngineLoop.RunFrame(); return Vector3.Distance(still, cam.position) > 0.01f; });
                shell.Execute("wait 2");
                // Assert.Equal goes through Equals, which compares components exactly rather than
                // with the tolerance of ==, so the shake must return the camera to precisely where
                // it was.
                Assert.Equal(still, cam.position);
            }
        }
        // Each fire must lie on a neighbour that was open before the eruptions and have m_Destroy
        // from 3 to 5.
        Assert.All(POIs(MiniHexInfo.MiniHexType.Fire), fire =>
        {
            Assert.Contains(fire.m_HexLand, open);
            Assert.InRange(((MiniHexFire)fire).m_Destroy, 3, 5);
        });
    }

    [Fact]
    public void ARoundsEndCountsOneRoundOnTheVolcano()
    {
        Scene.World();
        Shell shell = new Shell();
        MiniHexVolcano volcano = (MiniHexVolcano)Assert.Single(POIs(MiniHexInfo.MiniHexType.Volcano));
        FieldInfo count = typeof(MiniHexVolcano).GetField("m_EruptionRoundCount", BindingFlags.NonPublic | BindingFlags.Instance);
        // A single round's end must bring the volcano's private round counter, read by reflection,
        // to 1.
        Scene.EndRounds(shell, 1);
        Assert.Equal(1, (int)count.GetValue(volcano));
    }

    [Fact]
    public void AlluringPoolsAreOrderedNearestFirstFromTheStartAndLeadToEachOther()
    {
        Scene.World();
        Shell shell = new Shell();
        List<MiniHexInfo> ordered = GameLogic.Instance.m_AlluringPoolManager.m_OrderedPools;
        Vector3 start = FTKHub.Instance.m_StartPOI.transform.position;
        Assert.Equal(POIs(MiniHexInfo.MiniHexType.AlluringPool).OrderBy(p => Vector3.Distance(start, p.transform.position)), ordered);

        Scene.EndRounds(shell, 2);
        MiniHexAlluringPool near = (MiniHexAlluringPool)ordered[0];
        // After two rounds the nearest pool offers exactly one other pool, and going there puts
        // the character on that pool's hex.
        MiniHexAlluringPool far = Assert.Single(near.GetAlluringPoolOptions());
        CharacterOverworld cow = FTKHub.Instance.m_CharacterOverworlds[0];
        far.GoToThisPool(cow);
        Assert.Same(far.m_HexLand, cow.m_HexLand);
    }

    [Fact]
    public void MiniEncountersSpawnNearThePlayersOnTheRolledRoundsAndTheRollsRenewWithTheLevel()
    {
        UnityEngine.Random.InitState(3);
        Scene.World();
        Shell shell = new Shell();
        MiniEncounterManager manager = GameLogic.Instance.m_MiniEncounterManager;
        GameFlow flow = GameFlow.Instance;
        // The rolled spawn turns for the first level, sorted: one per m_MiniEncounterSpawnsPerDay,
        // each from 1 to RoundsPerDay - 1.
        List<int> rolled = manager.m_SpawnOnTurns.OrderBy(t => t).ToList();
        Assert.Equal(GameDefinition.Instance.m_MiniEncounterSpawnsPerDay, rolled.Count);
        Assert.All(rolled, t => Assert.InRange(t, 1, flow.RoundsPerDay - 1));
        MiniEncounter cult = (MiniEncounter)Assert.Single(POIs(MiniHexInfo.MiniHexType.MiniEncounter));

        Scene.EndRounds(shell, rolled[0]);
        // Reaching the earliest rolled turn adds a natural-spawn encounter at the list's end,
        // within 12 units of a player, and takes that turn off the list.
        MiniEncounter spawned = (MiniEncounter)POIs(MiniHexInfo.MiniHexType.MiniEncounter).Last();
        Assert.NotSame(cult, spawned);
        Assert.Equal(FTK_miniEncounter.SpawnOption.Natural, spawned.GetDBEntry().m_Spawn);
        Assert.InRange(FTKHub.Instance.m_CharacterOverworlds.Min(c => Vector3.Distance(c.transform.position, spawned.transform.position)), 0.0f, 12.0f);
        Assert.DoesNotContain(rolled[0], manager.m_SpawnOnTurns);
        shell.Execute("wait 2.5");
        Assert.False(GameFlowMC.Instance.IsRoundWaiting);
        List<FTK_miniEncounter.ID> types = new List<FTK_miniEncounter.ID> { spawned.m_Type };
        Assert.Same(spawned, manager.GetClosestMiniEncounterOfType(types, FTK_realm.ID.None, true, false));
        Assert.Equal(spawned.GetDBEntry().m_OncePerSession, manager.HasOncePerSessionEntry(spawned.m_Type));
        Assert.Same(cult, manager.GetClosestMiniEncounterOfType(new List<FTK_miniEncounter.ID> { FTK_miniEncounter.ID.CultDeviceA }, FTK_realm.ID.None, true, true));

        // Ending the rest of the day moves to level 1 and rolls two turns within the next day:
        // with 6 rounds per day, from 7 to 11.
        Scene.EndRounds(shell, flow.RoundsPerDay - flow.m_RoundCount);
        Assert.Equal(1, flow.CurrentGameLevel);
        Assert.Equal(2, manager.m_SpawnOnTurns.Count);
        Assert.All(manager.m_SpawnOnTurns, t => Assert.InRange(t, flow.RoundsPerDay + 1, 2 * flow.RoundsPerDay - 1));
        shell.Execute("wait 2.5");
        Assert.False(GameFlowMC.Instance.IsRoundWaiting);
    }

    [Fact]
    public void FullChaosRaisesOneVexorStatueFarEnoughFromThePlayers()
    {
        Scene.World();
        Shell shell = new Shell();
        for (int i = 1; i <= 3; ++i)
        {
            // All three players stand on hex 0,0, which the distance check below takes as the
            // world origin.
            shell.Execute("Player" + i + " SnapToRPC 0 0 true false");
        }
        GameFlow.Instance.m_Chaos = GameFlow.Instance.m_MaxChaos;
        shell.Execute("GameLogic/m_MiniEncounterManager UpdateTurn true");
        // At full chaos the turn's update holds the round until the statue's message is dismissed
        // by a click.
        Assert.True(GameFlowMC.Instance.IsRoundWaiting);
        shell.Execute("wait 1");
        Assert.Equal("A statue of chaos rises from the land.", MessagePresenter.Instance.m_PortraitMessageHud.m_Message.text);
        Assert.True(GameFlowMC.Instance.IsRoundWaiting);
        shell.Execute("click MessagePresenter/m_PortraitMessageHud");
        shell.Execute("wait 0.2");
        Assert.False(GameFlowMC.Instance.IsRoundWaiting);
        MiniEncounter statue = POIs(MiniHexInfo.MiniHexType.MiniEncounter).Cast<MiniEncounter>().Single(m => m.m_Type == FTK_miniEncounter.ID.VexorStatue);
        Assert.False(statue.m_Hidden);
        Assert.InRange(Vector3.Distance(Vector3.zero, statue.transform.position), 6.0f, 12.0f);

        shell.Execute("GameLogic/m_MiniEncounterManager UpdateTurn true");
        shell.Execute("wait 1");
        Assert.Single(POIs(MiniHexInfo.MiniHexType.MiniEncounter).Cast<MiniEncounter>(), m => m.m_Type == FTK_miniEncounter.ID.VexorStatue);
    }

    [Fact]
    public void ARoundWithNoLivesLeftAndSomeoneDeadRevealsTheHiddenCultDeviceWithItsMessage()
    {
        Scene.World();
        Shell shell = new Shell();
        MiniEncounter device = (MiniEncounter)FTKHub.Instance.GetHexLand(new HexLandID(1, 3)).GetPOI();
        uiPortraitMessageHud hud = MessagePresenter.Instance.m_PortraitMessageHud;
        // Two turns that each miss one condition, a life left with Player3 down, then no lives
        // with nobody down, must neither show the device nor open the message.
        foreach (string line in new[] { "GameFlow SetLifePool 1", "Player3 m_WaitForRespawn true", "GameLogic/m_MiniEncounterManager UpdateTurn true", "wait 1",
            "Player3 m_WaitForRespawn false", "GameFlow SetLifePool 0", "GameLogic/m_MiniEncounterManager UpdateTurn true", "wait 1" })
        {
            shell.Execute(line);
        }
        Assert.True(device.m_Hidden);
        Assert.False(hud.IsMessagePanelOpen());

        // With no lives left and Player3 down, the device shows itself, its message appears and
        // the round waits for a click on the message.
        shell.Execute("Player3 m_WaitForRespawn true");
        shell.Execute("GameLogic/m_MiniEncounterManager UpdateTurn true");
        shell.Execute("wait 1");
        Assert.False(device.m_Hidden);
        Assert.Equal("With no lives left to spare, a hidden cult device shows itself.", hud.m_Message.text);
        Assert.True(GameFlowMC.Instance.IsRoundWaiting);
        shell.Execute("click MessagePresenter/m_PortraitMessageHud");
        shell.Execute("wait 0.2");
        Assert.False(GameFlowMC.Instance.IsRoundWaiting);
    }

    [Fact]
    public void UpkeepOpensTheNightMarketAtNightStopsTheWardInTheRainAndDecaysAndBalancesTheBoard()
    {
        UnityEngine.Random.InitState(5);
        Scene.World();
        Shell shell = new Shell();
        List<MiniHexUtility> utilities = POIs(MiniHexInfo.MiniHexType.Utility).Cast<MiniHexUtility>().ToList();
        MiniHexUtility market = utilities.Single(u => u.m_ID == FTK_utility.ID.NightMarket);
        MiniHexUtility ward = utilities.Single(u => u.m_ID == FTK_utility.ID.KrakenWard);
        Assert.Equal(2, POIs(MiniHexInfo.MiniHexType.DeadAdventurer).Count);

        Scene.EndRounds(shell, 1);
        shell.Execute("wait 2.5");
        Assert.True(market.m_Deactivated);
        ward.ToggleActivateUtility(true, false);
        GameLogic.Instance.m_WeatherManager.m_IsRaining = true;
        GameFlow.Instance.m_Chaos = 1;
        // With the ward switched on, rain falling and chaos at 1, the next round's upkeep turns
        // the ward off.
        Scene.EndRounds(shell, 1);
        Assert.False(ward.m_UtilityActivated);
        shell.Execute("wait 2.5");
        // After the wait the dead adventurers are gone and chaos covers at least 3 big hexes; a
        // round later it covers every one, with no safe camps and two portals.
        Assert.Empty(POIs(MiniHexInfo.MiniHexType.DeadAdventurer));
        Assert.InRange(POIs(MiniHexInfo.MiniHexType.Chaos).Count, 3, GameLogic.Instance.m_BigHexInRealm.Count);
        Assert.False(GameFlowMC.Instance.IsRoundWaiting);
        Scene.EndRounds(shell, 1);
        shell.Execute("wait 2.5");
        Assert.Equal(GameLogic.Instance.m_BigHexInRealm.Count, POIs(MiniHexInfo.MiniHexType.Chaos).Count);
        Assert.Empty(POIs(MiniHexInfo.MiniHexType.SafeCamp));
        Assert.Equal(2, POIs(MiniHexInfo.MiniHexType.Portal).Count);

        GameFlow.Instance.m_Chaos = 0;
        // GetRoundsTillNight is read before the rounds pass, so ending that many rounds brings
        // night, and it is still night one round later.
        Scene.EndRounds(shell, FTKHub.Instance.m_TimeOfDayProperties.GetRoundsTillNight());
        shell.Execute("wait 2.5");
        Assert.True(FTKHub.Instance.m_TimeOfDayProperties.IsItNight());
        Scene.EndRounds(shell, 1);
        Assert.True(FTKHub.Instance.m_TimeOfDayProperties.IsItNight());
        // At night, with chaos back at 0, the market is open and the chaos hexes and portals have
        // cleared.
        Assert.False(market.m_Deactivated);
        Assert.Empty(POIs(MiniHexInfo.MiniHexType.Chaos));
        Assert.Empty(POIs(MiniHexInfo.MiniHexType.Portal));
    }

    [Fact]
    public void DeadAdventurersComeFromTheShuffledPoolsFittingTheirHexAndTwoPortalsLinkEachOther()
    {
        Scene.World();
        MiscManager misc = GameLogic.Instance.m_MiscManager;
        foreach (MiniHexDeadAdventurer dead in POIs(MiniHexInfo.MiniHexType.DeadAdventurer))
        {
            FTK_deadAdventurer.SpawnOption spawn = dead.GetDBEntry().m_Spawn;
            // Each dead adventurer fits its hex: an ocean entry on water, and on land anything but
            // ocean or dungeon.
            Assert.True(dead.m_HexLand.IsWater() ? spawn == FTK_deadAdventurer.SpawnOption.Ocean : spawn != FTK_deadAdventurer.SpawnOption.Ocean && spawn != FTK_deadAdventurer.SpawnOption.Dungeon);
        }
        FTKRandom random = new FTKRandom(11);
        for (int i = 0; i < 8; ++i)
        {
            FTK_deadAdventurer entry = FTK_deadAdventurerDB.Get(misc.GetDeadAdventurer(FTK_deadAdventurer.SpawnOption.Dungeon, random));
            // m_DeadAdvCount is read after each draw; the entry must be a backer exactly when it
            // is zero, and must suit a dungeon or any place.
            Assert.Equal(misc.m_DeadAdvCount == 0, entry.m_Backer);
            Assert.True(entry.m_Spawn == FTK_deadAdventurer.SpawnOption.Dungeon || entry.m_Spawn == FTK_deadAdventurer.SpawnOption.Any);
        }

        HexLand a = FTKHub.Instance.GetHexLand(new HexLandID(0, 6));
        HexLand b = FTKHub.Instance.GetHexLand(new HexLandID(2, 5));
        bool continued = false;
        misc.CreateTwoPortals(a, b, new ContinueFSM(() => continued = true));
        // The continuation has already run when CreateTwoPortals returns, with no frame or wait in
        // between.
        Assert.True(continued);
        Assert.Same(b, ((MiniHexPortal)a.m_POI).m_PortalDestination);
        Assert.Same(a, ((MiniHexPortal)b.m_POI).m_PortalDestination);
        Assert.Equal(4, POIs(MiniHexInfo.MiniHexType.Portal).Count);
    }
}
