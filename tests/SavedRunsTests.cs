/*
 * Covers saved runs on the title screen: migrating old saves, listing them in the resume browser,
 * and resuming one as a solo offline game through to the world. Save writes a GameSerialize as
 * compressed serialized content into the save folder under the data path that Scene.Title returns.
 * Run builds a minimal single-player GameSerialize with one player per given name. Tests drive the
 * screens through shell commands and the engine loop, and those that open a room disconnect at the
 * end.
 */
using System;
using System.IO;
using System.Linq;
using FullInspector;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SavedRunsTests
{
    static uiStartGame Start { get { return uiStartGame.Instance; } }

    static string Save(string _data, string _file, GameSerialize _gs)
    {
        string path = Path.Combine(_data, "save", _file);
        // Creates the save folder if it is missing. The returned path is the written file.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, GameSerialize.Compress(SerializationHelpers.SerializeToContent<GameSerialize, FullSerializerSerializer>(_gs)));
        return path;
    }

    static GameSerialize Run(string _def, GameDifficulty.DifficultyType _diff, TimeOfDayProperties.TimeOfDay _tod, DateTime _time, params string[] _names)
    {
        GameSerialize gs = new GameSerialize();
        // Only the game info and character names are filled in. Other fields keep their defaults
        // unless a test sets them.
        gs.m_GameInfo = new GameSerialize.GameInfo { m_GameDefinition = _def, m_GameType = GameLogic.GameMode.SinglePlayer, m_DiffType = _diff, m_TOD = _tod, m_SaveTime = _time };
        gs.m_PlayerSerialize = _names.Select(n => new PlayerSerialize { m_CharacterName = n }).ToArray();
        return gs;
    }

    [Fact]
    public void MigrationPatchesCompressesAndRenamesOldSaves()
    {
        string data = Scene.Title();
        string save = Path.Combine(data, "save");
        Directory.CreateDirectory(save);
        string solo = Path.Combine(save, "kingdom_solo.bin");
        // The old save is plain JSON in a .bin file with no game info. Migration must fill in
        // Kingdom, the solo type and the file's write time, write a .run and delete the .bin.
        File.WriteAllText(solo, "{\"m_PlayerSerialize\":[{\"m_CharacterName\":\"Ada\"}]}");
        DateTime written = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        File.SetLastWriteTimeUtc(solo, written);

        new Shell().Execute("uiStartGame MigrateSaveFiles");

        Assert.False(File.Exists(solo));
        byte[] bytes = File.ReadAllBytes(Path.Combine(save, "kingdom_solo.run"));
        // A first byte of 0x1f, not the '{' that the old text began with, shows the content was
        // rewritten and not just renamed.
        Assert.Equal(0x1f, bytes[0]);
        GameSerialize gs = GameSerialize.GetGameSerialize(Path.Combine(save, "kingdom_solo.run"));
        Assert.Equal("Kingdom", gs.m_GameInfo.m_GameDefinition);
        Assert.Equal(GameLogic.GameMode.SinglePlayer, gs.m_GameInfo.m_GameType);
        Assert.Equal(written, gs.m_GameInfo.m_SaveTime);
        Assert.Equal("Ada", gs.m_PlayerSerialize[0].m_CharacterName);
    }

    [Fact]
    public void BrowserListsTheSavedRunsNewestFirst()
    {
        string data = Scene.Title();
        Save(data, "kingdom_2024_1_1_0.run", Run("Kingdom", GameDifficulty.DifficultyType.Hard, TimeOfDayProperties.TimeOfDay.Dawn, new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc), "Ada"));
        Save(data, "seaking_2025_2_3_0.run", Run("SeaKing", GameDifficulty.DifficultyType.Easy, TimeOfDayProperties.TimeOfDay.Dawn, new DateTime(2025, 2, 3, 12, 0, 0, DateTimeKind.Utc), "Bo"));
        // A .run file that cannot be read is left out, so only two rows remain.
        File.WriteAllText(Path.Combine(data, "save", "notes.run"), "not a save");

        new Shell().Execute("uiStartGame ShowResumeBrowser");

        string[] rows = Start.m_ResumeBrowser.m_RunRoot.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text).ToArray();
        Assert.Equal(2, rows.Length);
        GameDefinition kingdom = GameDefManager.Instance.m_GameDefinitions["Kingdom"];
        // Newest save first, so SeaKing comes before Kingdom. Each row joins the display name,
        // mode, difficulty and local save time with ' - '.
        Assert.StartsWith(GameDefManager.Instance.m_GameDefinitions["SeaKing"].GetDisplayName(), rows[0]);
        Assert.Equal(string.Join(" - ", kingdom.GetDisplayName(), FTKHub.Localized<Google2u.TextMenu>("STR_buttonSolo"),
            kingdom.m_GameDifficulties[GameDifficulty.DifficultyType.Hard].GetDisplayName(), new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("g")), rows[1]);
    }

    [Fact]
    public void ChoosingASoloRunMakesTheOfflineRoomAndOneSlotPerCharacter()
    {
        string data = Scene.Title();
        Save(data, "kingdom_2024_1_1_0.run", Run("Kingdom", GameDifficulty.DifficultyType.Hard, TimeOfDayProperties.TimeOfDay.Night, DateTime.UtcNow, "Ada", "Bo"));
        // Turned off so that resuming solo makes the offline room named OfflineSinglePlayer.
        Start.m_UseOnlineSinglePlayer = false;
        Shell shell = new Shell();
        shell.Execute("uiStartGame ShowResumeBrowser");
        shell.Execute("click uiStartGame/m_ResumeBrowser/m_RunRoot/m_RunPrefab(Clone)");
        EngineLoop.RunFrames(2);

        // After two frames, the resume flag, the difficulty and the joined-room state all follow
        // the chosen save.
        Assert.True(Start.m_IsResuming);
        Assert.Equal(GameDifficulty.DifficultyType.Hard, GameFlow.Instance.m_GameDifficultyType);
        Assert.Equal("OfflineSinglePlayer", PhotonNetwork.room.Name);
        Assert.Equal("PHOTON / JOINED ROOM", Start.m_FSM.ActiveStateName);
        shell.Execute("uiStartGame _OnJoinedRoom");
        shell.Execute("uiStartGame ShowCreateCharacterMC");

        // Character creation applies the save's time of day and makes one slot per saved
        // character, in order, each holding that player's serialized data.
        Assert.Equal(TimeOfDayProperties.TimeOfDay.Night, FTKHub.Instance.m_TimeOfDayProperties.m_CurrentTOD);
        Assert.Equal(new[] { "Ada", "Bo" }, Start.m_CreateUIs.Select(ui => ui.m_PlayerNameInput.text));
        Assert.Equal("Bo", SerializationHelpers.DeserializeFromContent<PlayerSerialize, FullSerializerSerializer>(Start.m_CreateUIs[1].m_SerializedData).m_CharacterName);
        PhotonNetwork.Disconnect();
    }

    [Fact]
    public void ResumingARunEntersTheWorldOnItsBoardWithItsCharactersAtItsTimeOfDay()
    {
        string data = Scene.Title();
        GameSerialize gs = Run("Kingdom", GameDifficulty.DifficultyType.Hard, TimeOfDayProperties.TimeOfDay.Night, DateTime.UtcNow, "Ada", "Bo");
        gs.m_PlayerSerialize[1].m_PlayerClass = FTK_playerGameStart.ID.scholar;
        gs.m_PlayerSerialize[1].m_Gold = 77;
        gs.m_PlayerSerialize[1].m_MaxHealth = 12;
        gs.m_PlayerSerialize[1].m_HealthCurrent = 5;
        gs.m_Map = Resources.Load<BoardMap>("Maps/Fahrul");
        BoardMap.Land sea = gs.m_Map.m_Lands.Last();
        // The last land is cut to three hexes, so the built board's Land3 having three children
        // shows the board came from the saved map.
        sea.m_Hexes = sea.m_Hexes.Take(3).ToArray();
        Save(data, "kingdom_2024_1_1_0.run", gs);
        Start.m_UseOnlineSinglePlayer = false;
        Shell shell = new Shell();
        foreach (string line in new[] { "uiStartGame ShowResumeBrowser", "click uiStartGame/m_ResumeBrowser/m_RunRoot/m_RunPrefab(Clone)", "wait 0.1",
            "uiStartGame _OnJoinedRoom", "uiStartGame ShowCreateCharacterMC", "wait 1.5" })
        {
            shell.Execute(line);
        }
        Assert.True(GameFlowMC.Instance.m_IsMapReady);
        Assert.Equal(3, GameStart.Instance.m_Board.Find("Land3").childCount);
        Assert.Equal("Scholar", Start.m_CreateUIs[1].m_ClassName.text);

        // Both slots must be ready before entering the world. Characters then appear in save
        // order, Bo keeps his saved class, gold and health, and the first character holds the
        // first turn.
        foreach (string line in new[] { "Slot0/m_CreateUIPrefab(Clone) SetReady true", "Slot1/m_CreateUIPrefab(Clone) SetReady true", "click m_EnterFahrulButton", "wait 1" })
        {
            shell.Execute(line);
        }
        CharacterOverworld[] cows = FTKHub.Instance.m_CharacterOverworlds.ToArray();
        Assert.Equal(new[] { "Ada", "Bo" }, cows.Select(c => c.m_CharacterStats.m_CharacterName));
        CharacterStats bo = cows[1].m_CharacterStats;
        Assert.Equal((FTK_playerGameStart.ID.scholar, 77, 12, 5), (bo.m_PlayerClass, bo.m_Gold, bo.MaxHealth, bo.m_HealthCurrent));
        Assert.Same(cows[0], GameLogic.Instance.GetCurrentCOW());
        Assert.True(cows[0].m_CharacterStats.m_IsMyTurn);
        Assert.Equal(TimeOfDayProperties.TimeOfDay.Night, FTKHub.Instance.m_TimeOfDayProperties.m_CurrentTOD);
        PhotonNetwork.Disconnect();
    }

    [Fact]
    public void ResumingAFileThatIsNotASaveLogsTheError()
    {
        string data = Scene.Title();
        string file = Path.Combine(data, "broken.run");
        // A five-byte file that does not hold a save.
        File.WriteAllBytes(file, new byte[] { 0x1f, 0x8b, 1, 2, 3 });
        Shell shell = new Shell();
        shell.Execute("uiStartGame SetLoadGame " + file + " Easy Dawn");
        // No browser row is clicked, so the offline room is made directly.
        GameLogic.Instance.CreateOfflineRoom("OfflineSinglePlayer");
        EngineLoop.RunFrames(2);

        string error = null;
        // Keeps the last error-level message. Other log types leave it unchanged.
        Application.LogCallback onLog = (_text, _stack, _type) => error = _type == LogType.Error ? _text : error;
        Application.logMessageReceived += onLog;
        try
        {
            shell.Execute("uiStartGame ShowCreateCharacterMC");
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }

        // The load fails with an error naming the file, and no character slots are made.
        Assert.StartsWith("Load game failed: " + file, error);
        Assert.Empty(Start.m_CreateUIs);
        PhotonNetwork.Disconnect();
    }
}
