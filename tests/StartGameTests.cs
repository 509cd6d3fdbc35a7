/*
 * Tests of the title flow, from the boot screen through game setup, connection and save naming.
 * Each test starts from a fresh engine and temporary data folder made by Scene.Title. Boot hands a
 * cloud-states JSON file to the boot step through an environment variable, then runs the shell
 * commands that leave the prepare-to-die screen and show the start page. Other tests set
 * PlayerPrefs before opening game setup, to check what it reads back and what it writes when a
 * choice changes. The network tests drive PhotonNetwork and disconnect before they end.
 */
using System;
using System.IO;
using System.Linq;
using GridEditor;
using StartGameFE;
using UnityEngine;
using Xunit;

public class StartGameTests
{
    /// <summary>
    /// Shorthand for the singleton that every test reads after running its commands.
    /// </summary>
    static uiStartGame Start { get { return uiStartGame.Instance; } }

    /// <summary>
    /// Writes the cloud states into the test's data folder and points DaltaRiaApi's variable at
    /// that file only while the boot commands run. The finally block clears the variable even if a
    /// command throws, so a later boot does not read this file. Frames run between the two commands
    /// to advance the engine past the prepare-to-die step before the start page is shown.
    /// </summary>
    static void Boot(string _data, string _cloudStates)
    {
        string file = Path.Combine(_data, "cloud.json");
        File.WriteAllText(file, _cloudStates);
        Environment.SetEnvironmentVariable(DaltaRiaApi.c_CloudStatesFileVariable, file);
        try
        {
            new Shell().Execute("uiStartGame OnPrepareToDie");
            EngineLoop.RunFrames(2);
            new Shell().Execute("uiStartGame ShowStartPage");
        }
        finally
        {
            Environment.SetEnvironmentVariable(DaltaRiaApi.c_CloudStatesFileVariable, null);
        }
    }

    /// <summary>
    /// Before boot, the prepare-to-die element is active and holds input focus. After a boot with
    /// an empty cloud-state list, the state machine is in NewGameLoadScene and the element is
    /// hidden. Time of day is Dusk, with Dusk's sky colour applied as the ambient colour, and the
    /// main screen is current with the normal diorama shown.
    /// </summary>
    [Fact]
    public void BootFocusesPrepareToDieThenLoadsTheTitleWithItsTimeOfDay()
    {
        string data = Scene.Title();
        Assert.True(FTKInput.Instance.IsFocus(Start.m_PrepareToDie));
        Assert.True(Start.m_PrepareToDie.gameObject.activeSelf);

        Boot(data, "[]");
        Assert.Equal("NewGameLoadScene", Start.m_FSM.ActiveStateName);
        Assert.False(Start.m_PrepareToDie.gameObject.activeSelf);
        TimeOfDayProperties tod = FTKHub.Instance.m_TimeOfDayProperties;
        Assert.Equal(TimeOfDayProperties.TimeOfDay.Dusk, tod.m_CurrentTOD);
        Assert.Equal(tod.m_TODLightingValues[TimeOfDayProperties.TimeOfDay.Dusk].m_LightingValues.SkyColor, RenderSettings.ambientSkyColor);
        Assert.Same(Start.m_MainScreen, uiScreen.gCurrent);
        Assert.True(Shell.Find("SelectScreenCamera/m_TitleSet/DioramaNormal").activeSelf);
    }

    /// <summary>
    /// A main_start_dio entry with State 1 selects the Xmas diorama. A LORE_ITEM entry marks that
    /// lore as available from the cloud and sets NEW_LORE to 1. The second boot passes text that is
    /// not JSON and expects the Normal diorama, so unreadable states fall back instead of failing
    /// the boot.
    /// </summary>
    [Fact]
    public void CloudStatesPickTheHolidayDioramaAndMakeLoreAvailable()
    {
        string data = Scene.Title();
        Boot(data, "[{\"Category\":\"main_start_dio\",\"StateId\":\"\",\"State\":1},{\"Category\":\"LORE_ITEM\",\"StateId\":\"PLACESHRINE\",\"State\":1}]");
        Assert.Equal(SelectScreenCamera.DioramaType.Xmas, Start.m_DioramaType);
        Assert.True(Shell.Find("SelectScreenCamera/m_TitleSet/DioramaXmas").activeSelf);
        Assert.True(LorePersistence.Instance.m_CloudAvailable[FTK_loreItem.ID.placeShrine]);
        Assert.Equal(1, PlayerPrefs.GetInt(MainScreen.NEW_LORE));

        // The engine is reset, but the cloud file is rewritten in the first folder, since Boot
        // only needs a path.
        Scene.Title();
        Boot(data, "not json");
        Assert.Equal(SelectScreenCamera.DioramaType.Normal, Start.m_DioramaType);
        Assert.True(Shell.Find("SelectScreenCamera/m_TitleSet/DioramaNormal").activeSelf);
    }

    /// <summary>
    /// PlayerPrefs keys for difficulty and game type are prefixed by the adventure name, as in
    /// "SeaKing:GameDiff". Showing game setup reads them back, and changing a dropdown writes them
    /// again. The adventure buttons are listed in the order Kingdom, SeaKing, Dungeon.
    /// </summary>
    [Fact]
    public void GameSetupListsTheAdventuresAndRemembersTheChoices()
    {
        Scene.Title();
        PlayerPrefs.SetString("GameDef", "SeaKing");
        PlayerPrefs.SetInt("SeaKing:GameDiff", (int)GameDifficulty.DifficultyType.Hard);
        PlayerPrefs.SetInt("SeaKing:GameType", (int)GameLogic.GameMode.LocalMultiplayer);
        new Shell().Execute("uiStartGame ShowGameConfig");
        GameConfig config = Start.m_GameConfig;
        Assert.Equal(new[] { "Kingdom", "SeaKing", "Dungeon" }, config.m_GameDefButtons.Select(b => b.m_GameDefName));
        Assert.Equal("SeaKing", Start.m_GameDefName);
        Assert.Equal(GameDefinition.Instance.GetDisplayName(), config.m_GameDefTitleText.text);
        Assert.Equal(GameDifficulty.DifficultyType.Hard, GameDefinition.Instance.GetDiffTypeByIndex(config.m_Difficulty.value));
        Assert.Equal(GameFlow.Instance.GameDifficulty.GetDisplayName(GameFlow.Instance.m_Rules), config.m_GameDiffTitleText.text);
        Assert.Equal(GameLogic.GameMode.LocalMultiplayer, GameLogic.Instance.m_GameMode);

        // Index 0 stores whatever difficulty GetDiffTypeByIndex maps it to. Game type index 2 maps
        // to Multiplayer and shows the room message panel. The click reaches the Kingdom button,
        // the first in the list, which saves Kingdom as GameDef and updates the info text.
        config.m_Difficulty.value = 0;
        Assert.Equal((int)GameDefinition.Instance.GetDiffTypeByIndex(0), PlayerPrefs.GetInt("SeaKing:GameDiff"));
        config.m_GameType.value = 2;
        Assert.Equal(GameLogic.GameMode.Multiplayer, GameLogic.Instance.m_GameMode);
        Assert.True(config.m_RoomMessage.transform.parent.gameObject.activeSelf);
        new Shell().Execute("click uiStartGame/m_GameConfig/m_GameDefRoot/m_GameDefButtonPrefab");
        Assert.Equal("Kingdom", PlayerPrefs.GetString("GameDef"));
        Assert.Equal(GameDefinition.Instance.GetDisplayInfoText(), config.m_GameDefInfo1Text.text);

        // OnBack hides game setup and moves the state machine to its Back state.
        new Shell().Execute("uiStartGame/m_GameConfig OnBack");
        Assert.False(config.gameObject.activeSelf);
        Assert.Equal("Back", Start.m_FSM.ActiveStateName);
    }

    /// <summary>
    /// While connected, setup reports Multiplayer, yet the SinglePlayer choice saved for Kingdom is
    /// left unchanged.
    /// </summary>
    [Fact]
    public void ConnectedGameTypeDoesNotOverwriteTheChosenOne()
    {
        Scene.Title();
        PlayerPrefs.SetString("GameDef", "Kingdom");
        PlayerPrefs.SetInt("Kingdom:GameType", (int)GameLogic.GameMode.SinglePlayer);
        PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "1.0");
        EngineLoop.RunFrame();
        Start.ShowGameConfig();
        Assert.Equal(GameLogic.GameMode.Multiplayer, GameLogic.Instance.m_GameMode);
        Assert.Equal((int)GameLogic.GameMode.SinglePlayer, PlayerPrefs.GetInt("Kingdom:GameType"));
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// With game type 0, creating a game connects and reaches the joined-lobby state within three
    /// frames. With m_UseOnlineSinglePlayer false, OnStartGame instead switches to offline mode and
    /// joins a room named OfflineSinglePlayer.
    /// </summary>
    [Fact]
    public void StartingASoloGameConnectsOrMakesAnOfflineRoom()
    {
        Scene.Title();
        Start.ShowGameConfig();
        Start.m_GameConfig.m_GameType.value = 0;
        new Shell().Execute("click uiStartGame/m_GameConfig/m_CreateGame");
        EngineLoop.RunFrames(3);
        Assert.Equal(ConnectionState.Connected, PhotonNetwork.connectionState);
        Assert.Equal("PHOTON / JOINED LOBBY", Start.m_FSM.ActiveStateName);
        PhotonNetwork.Disconnect();

        Start.m_UseOnlineSinglePlayer = false;
        Start.m_GameConfig.OnStartGame();
        EngineLoop.RunFrames(3);
        Assert.True(PhotonNetwork.offlineMode);
        Assert.Equal("OfflineSinglePlayer", PhotonNetwork.room.Name);
        Assert.Equal("PHOTON / JOINED ROOM", Start.m_FSM.ActiveStateName);
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Save names are the lower-cased adventure name plus solo or online with a .bin extension,
    /// inside the data folder's save subfolder. Resume names add the UTC year, month and day,
    /// unpadded, and a counter, as in kingdom_Y_M_D_0.run.
    /// </summary>
    [Fact]
    public void SaveNamesFollowTheAdventureModeAndDate()
    {
        string data = Scene.Title();
        string save = Path.Combine(data, "save") + Path.DirectorySeparatorChar;
        Assert.Equal(save + "kingdom_solo.bin", Start.GetSaveFileFullName("Kingdom", GameLogic.GameMode.SinglePlayer));
        Assert.Equal(save + "seaking_online.bin", Start.GetSaveFileFullName("SeaKing", GameLogic.GameMode.Multiplayer));

        Start.m_GameDefName = "Kingdom";
        DateTime now = DateTime.UtcNow;
        string first = save + string.Format("kingdom_{0}_{1}_{2}_0.run", now.Year, now.Month, now.Day);
        Start.GenerateResumeFilename();
        Assert.Equal(first, Start.GetResumeFilename());
        // Once the _0 file exists, the next generated name moves on to counter 1.
        Directory.CreateDirectory(save);
        File.WriteAllText(first, string.Empty);
        Start.GenerateResumeFilename();
        Assert.EndsWith("_1.run", Start.GetResumeFilename());
    }
}
