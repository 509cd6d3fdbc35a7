/*
 * Checks game definitions and rules: definitions are keyed by name, ordered by selection priority
 * and list their modes and difficulties, and GameFlow's rules are a copy of the chosen
 * difficulty's. Changed rules show as custom and reach the room hashtable, and GameLogic makes an
 * offline room and records new lore.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using GridEditor;
using UnityEngine;
using Xunit;

public class GameRulesTests
{
    static Dictionary<string, GameDefinition> Defs
    {
        get { return GameDefManager.Instance.m_GameDefinitions; }
    }

    [Fact]
    public void DefinitionsLoadByNameAndOnlyTheTutorialIsOne()
    {
        Scene.Empty();
        Assert.All(Defs, _def => Assert.Equal(_def.Key, _def.Value.name));
        List<string> adventures = Defs.Values.Where(_d => !_d.IsTutorial()).OrderBy(_d => _d.m_SelectionPriority).Select(_d => _d.name).ToList();
        Assert.Equal(new[] { "Kingdom", "SeaKing", "Dungeon" }, adventures);
        // Name, not the dictionary key, is what must equal m_TutorialGUID.
        Assert.Equal(GameDefManager.Instance.m_TutorialGUID, Defs["Tutorial"].Name);
        Assert.Same(Defs[GameDefManager.Instance.m_FirstGameDef], GameDefinition.Instance);
        Assert.Equal(new[] { GameLogic.GameMode.SinglePlayer }, Defs["Tutorial"].GetSupportedGameMode());
        Assert.Equal(3, Defs["SeaKing"].GetSupportedGameMode().Length);
    }

    [Fact]
    public void DifficultyIndexAndTypeFollowTheDefinitionsList()
    {
        Scene.Empty();
        GameDefinition dungeon = Defs["Dungeon"];
        // Dungeon's list starts at Medium, index 0, then Hard, index 1; Easy is absent and gives
        // -1.
        Assert.Equal(0, dungeon.GetIndexByDiff(GameDifficulty.DifficultyType.Medium));
        Assert.Equal(-1, dungeon.GetIndexByDiff(GameDifficulty.DifficultyType.Easy));
        Assert.Equal(GameDifficulty.DifficultyType.Hard, dungeon.GetDiffTypeByIndex(1));
        Assert.Equal(GameDifficulty.DifficultyType.Hard, GameDifficulty.ConvertDiffType((int)GameDifficulty.DifficultyType.Hard));
        // Kingdom's mid-tier lore is 10 with no progression tier and 30 at tier3.
        Assert.Equal(10, Defs["Kingdom"].GetGameStage().GetLoreAmount(GameStage.LoreTier.Mid, FTK_progressionTier.ID.None));
        Assert.Equal(30, Defs["Kingdom"].GetGameStage().GetLoreAmount(GameStage.LoreTier.Mid, FTK_progressionTier.ID.tier3));
    }

    [Fact]
    public void RulesAreACopyOfTheDifficultysAndChangedRulesShowAsCustom()
    {
        Scene.Empty();
        SceneBuilder.Create<TableManager>("TableManager");
        GameFlow flow = SceneBuilder.Create<GameFlow>("GameFlow");
        flow.SetGameModeDifficulty(GameDifficulty.DifficultyType.Hard);
        flow.SetRulesFromGameDifficulty(GameDifficulty.DifficultyType.Hard);
        GameDifficulty hard = flow.GameDifficulty;
        Assert.Equal("Game Def Hard FTK", hard.GetDisplayName(flow.m_Rules));
        Assert.Equal("Diff Hard", hard.GetDiffDescription(GameDifficulty.DifficultyType.Hard, flow.m_Rules));
        Assert.Contains("Chaos Frequency: 1.5", hard.GetDynamicDifficultyText(flow.m_Rules));

        flow.m_Rules.m_Params[FTK_gameParams.ID.lifePool] = 9;
        // The difficulty still holds 2, so SetRulesFromGameDifficulty gave the flow a copy, not
        // the difficulty's own rules.
        Assert.Equal(2, hard.m_Rules.m_Params[FTK_gameParams.ID.lifePool]);
        // Once the rules differ from the difficulty's, the name gains " (Custom)" and the
        // description turns to the house rules text.
        Assert.Equal("Game Def Hard FTK (Custom)", hard.GetDisplayName(flow.m_Rules));
        Assert.Equal("Game Def Info House Rules", hard.GetDiffDescription(GameDifficulty.DifficultyType.Hard, flow.m_Rules));
        Hashtable room = new Hashtable();
        flow.m_Rules.SetHashTable(room);
        // Each parameter goes into the hashtable under its name as a float: lifePool 9 becomes 9f.
        Assert.Equal(9f, room["lifePool"]);

        flow.m_RoundCount = flow.RoundsPerDay + 2;
        // Two rounds into the second day gives 2, so TimeIndex counts within the day.
        Assert.Equal(2, flow.TimeIndex);
    }

    [Fact]
    public void OfflineRoomIsMadeOnThisMachineAndNewLoreRaisesTheFlag()
    {
        Scene.Empty();
        GameLogic logic = SceneBuilder.Create<GameLogic>("GameLogic");
        PhotonNetwork.Disconnect();
        EngineLoop.RunFrame();
        logic.CreateOfflineRoom("OfflineSinglePlayer");
        // The room is checked only after the frame that follows CreateOfflineRoom, and offline
        // mode only after the frame that follows Disconnect.
        EngineLoop.RunFrame();
        Assert.True(PhotonNetwork.offlineMode);
        Assert.Equal("OfflineSinglePlayer", PhotonNetwork.room.Name);
        PhotonNetwork.Disconnect();
        EngineLoop.RunFrame();
        Assert.False(PhotonNetwork.offlineMode);

        logic.SetNewLore();
        // SetNewLore leaves 1 stored in PlayerPrefs under the main screen's NEW_LORE key.
        Assert.Equal(1, PlayerPrefs.GetInt(StartGameFE.MainScreen.NEW_LORE));
    }
}
