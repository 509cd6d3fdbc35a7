/*
 * Drives the title screen's online flow through shell commands and the engine loop. It checks
 * sign-in, region choice, room creation, the waiting room, players joining and leaving, and the
 * dialogs shown when authentication, connection or a join fails. StartGame opens game setup for a
 * game type and presses start. EnterWaitingRoom goes on from there by replaying the lobby and room
 * callbacks as shell lines, and Type runs such lines in order on one shell. Start and Dialog read
 * the current singletons on each access, because several flows reload the title and replace
 * uiStartGame with a new instance, which tests detect with Assert.NotSame.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    static uiStartGame Start { get { return uiStartGame.Instance; } }
    static uiSystemDialog Dialog { get { return uiSystemDialog.Instance; } }

    /// <summary>
    /// Collects the text of every log message from now on into the returned list. The handler stays
    /// subscribed, so the list keeps growing for the rest of the test, and a test clears it when it
    /// needs a fresh window.
    /// </summary>
    static List<string> Log()
    {
        List<string> log = new List<string>();
        Application.logMessageReceived += (_text, _stack, _type) => log.Add(_text);
        return log;
    }

    /// <summary>The title with game setup open for the given game type (0 solo, 1 local, 2 online), started as its button does; no frame run yet.</summary>
    static void StartGame(int _gameType, string _region = null)
    {
        // Reloads the title first, so each call starts from a fresh uiStartGame. The region
        // preference is written before start is pressed, so it is already in place when connecting
        // begins.
        Scene.Title();
        if (_region != null)
        {
            PlayerPrefs.SetString("PUNCloudBestRegion", _region);
        }
        new Shell().Execute("uiStartGame ShowGameConfig");
        Start.m_GameConfig.m_GameType.value = _gameType;
        Start.m_GameConfig.OnStartGame();
    }

    static void Type(params string[] _lines)
    {
        // One shell runs the whole list in the given order, so a 'wait' line can sit between
        // commands that depend on earlier ones.
        Shell shell = new Shell();
        foreach (string line in _lines)
        {
            shell.Execute(line);
        }
    }

    /// <summary>An online room made from game setup, shown in the waiting room.</summary>
    static void EnterWaitingRoom(string _password = "")
    {
        StartGame(2);
        // The password is set before the lobby callback runs, and the created room carries it as
        // 'pw' (see JoinedLobbyMakesTheRoomOfTheGameType).
        Start.m_GameConfig.m_Password.m_InputField.text = _password;
        // The lobby-joined and room-joined callbacks are called by hand with short waits between
        // them, then the waiting room is shown.
        Type("wait 0.1", "uiStartGame _OnJoinedLobby", "wait 0.1", "uiStartGame _OnJoinedRoom", "uiStartGame ShowWaitingRoom");
    }

    [Fact]
    public void StartingOnlineSignsInAndConnectsToThePreferredRegion()
    {
        // Logging is captured before StartGame so that the best-server message sent during start
        // is recorded.
        List<string> log = Log();
        StartGame(2);
        // The custom authentication sends a Steam ticket as GET parameters, starting with
        // 'authticket=' and ending with '&platform=steam'.
        Assert.StartsWith("authticket=", PhotonNetwork.AuthValues.AuthGetParameters);
        Assert.EndsWith("&platform=steam", PhotonNetwork.AuthValues.AuthGetParameters);
        Assert.Equal(CustomAuthenticationType.Custom, PhotonNetwork.AuthValues.AuthType);
        Assert.True(Start.m_ConnectingToServerText.gameObject.activeSelf);
        Assert.Equal("Connecting", Start.m_ConnectingToServerText.text);
        Assert.Contains("Checking for best server", log);
        // Two frames take the connection to the joined-lobby state and hide the Connecting text.
        EngineLoop.RunFrames(2);
        Assert.False(Start.m_ConnectingToServerText.gameObject.activeSelf);
        Assert.Equal("PHOTON / JOINED LOBBY", Start.m_FSM.ActiveStateName);

        // A saved 'eu' preference skips the best-server check. With 'cn' the preference ends up
        // reset to none and the check runs again, so that region is not kept.
        log.Clear();
        StartGame(2, "eu");
        Assert.DoesNotContain("Checking for best server", log);
        Assert.Equal(CloudRegionCode.eu, PhotonHandler.BestRegionCodeInPreferences);
        StartGame(2, "cn");
        Assert.Contains("Checking for best server", log);
        Assert.Equal(CloudRegionCode.none, PhotonHandler.BestRegionCodeInPreferences);
    }

    [Fact]
    public void JoinedLobbyMakesTheRoomOfTheGameType()
    {
        EnterWaitingRoom("secret");
        Room room = PhotonNetwork.room;
        // An online room allows three players, is visible and has each listed custom property. Its
        // creator and the only waiting-room row are this user's name.
        Assert.Equal(3, room.MaxPlayers);
        Assert.True(room.visible);
        foreach (string key in new[] { "ver", "creator", "diff2", "roomid", "gamedef", "maxplayer", "lifePool" })
        {
            Assert.True(room.CustomProperties.ContainsKey(key), key);
        }
        Assert.Equal("secret", room.CustomProperties["pw"]);
        Assert.Equal("Kingdom", room.CustomProperties["gamedef"]);
        Assert.Equal(GameStart.Instance.GetUserName(), room.CustomProperties["creator"]);
        Assert.Equal(new[] { GameStart.Instance.GetUserName() }, Start.m_WaitRoom.m_PlayerTexts.Select(t => t.text));
        Assert.Equal("ShowWaitingRoom", Start.m_FSM.ActiveStateName);
        Assert.Same(Start.m_WaitRoom, uiScreen.gCurrent);

        // Solo (0) and local (1) games still make a room, but a hidden one, named with the mode
        // prefix and four digits (for example 'SinglePlayer0421'). It holds one potential player
        // and moves to Continue, or to Tutorial when the definition is Tutorial.
        foreach ((int type, string def, string prefix, string next) in new[] { (0, "Kingdom", "SinglePlayer", "Continue"), (1, "Kingdom", "LocalMPlayer", "Continue"), (0, "Tutorial", "SinglePlayer", "Tutorial") })
        {
            StartGame(type);
            // Set after StartGame, which reloads the title, and before the callbacks that choose
            // the next state.
            Start.m_GameDefName = def;
            Type("wait 0.1", "uiStartGame _OnJoinedLobby", "wait 0.1", "uiStartGame _OnJoinedRoom");
            Assert.Matches("^" + prefix + "[0-9]{4}$", PhotonNetwork.room.Name);
            Assert.False(PhotonNetwork.room.visible);
            Assert.Single(Start.m_PotentialPlayers);
            Assert.Equal(next, Start.m_FSM.ActiveStateName);
        }
    }

    [Fact]
    public void PlayersJoinWhileThePartyHasRoomAndLeaveTheList()
    {
        EnterWaitingRoom();
        // With the party capped at two, the third name is still listed, but it is not included and
        // is drawn in italics.
        Start.m_ActualMaxCharCount = 2;
        Type("join Bob", "join Carol");
        Assert.Equal(new[] { GameStart.Instance.GetUserName(), "Bob", "Carol" }, Start.m_WaitRoom.m_PlayerTexts.Select(t => t.text));
        Assert.Equal(new[] { true, true, false }, Start.m_WaitRoom.m_Included);
        Assert.Equal(FontStyle.Italic, Start.m_WaitRoom.m_PlayerTexts[2].fontStyle);

        // Trimming reports the one extra player removed. Two frames later the room holds two
        // players and the flow is at Continue.
        Assert.Equal(1, Start.TrimPotentialPlayers());
        EngineLoop.RunFrames(2);
        Assert.Equal("Continue", Start.m_FSM.ActiveStateName);
        Assert.Equal(2, PhotonNetwork.playerList.Length);
        // The numbers given to 'leave' follow join order here: 2 is Bob, and 4 below is Dave, the
        // fourth to join.
        Type("join Dave", "leave 2");
        Assert.Equal(new[] { GameStart.Instance.GetUserName(), "Dave" }, Start.m_WaitRoom.m_PlayerTexts.Select(t => t.text));

        // Once the waiting room is closed, a leave opens the system dialog with the localized
        // player-left title.
        uiScreen.CloseCurrent();
        Type("leave 4");
        Assert.True(Dialog.gameObject.activeSelf);
        Assert.Equal(FTKHub.Localized<Google2u.TextMisc>("STR_player_left"), Dialog.m_Title.text);
    }

    [Fact]
    public void FailedSignInShowsTheDialogAndRestartsTheTitleOnOk()
    {
        Scene.Title();
        // With a Steam fail code set, sign-in fails and the authentication dialog opens. Its OK
        // reloads the title into a new uiStartGame in NewGameLoadScene.
        SteamHelper.Instance.m_FailCode = 100;
        StartGame(2);
        Assert.Equal("Failed to Authenticate", Dialog.m_Title.text);
        Assert.Equal("Auth Fail Steam", Dialog.m_Help.text);
        uiStartGame before = Start;
        Type("uiSystemDialog OnYes", "wait 0.1");
        Assert.NotSame(before, Start);
        Assert.Equal("NewGameLoadScene", Start.m_FSM.ActiveStateName);

        StartGame(2);
        // An invalid-authentication failure from Photon gives the same dialog, hides the
        // Connecting text and leaves the client disconnected.
        PhotonNetwork.ConnectionFailed(DisconnectCause.InvalidAuthentication);
        EngineLoop.RunFrames(2);
        Assert.Equal("Failed to Authenticate", Dialog.m_Title.text);
        Assert.False(Start.m_ConnectingToServerText.gameObject.activeSelf);
        Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
    }

    [Fact]
    public void FailedOrLostConnectionsOfferTheCodesWayOut()
    {
        StartGame(2);
        // Other connect failures show 'Fail To Connect' with the cause name quoted in the message.
        // Yes retries and reaches the joined lobby.
        PhotonNetwork.ConnectionFailed(DisconnectCause.ExceptionOnConnect);
        EngineLoop.RunFrames(2);
        Assert.Equal("Fail To Connect", Dialog.m_Title.text);
        Assert.Equal("Network Error Code: \"ExceptionOnConnect\"", Dialog.m_Message.text);
        Type("uiSystemDialog OnYes", "wait 0.1");
        Assert.Equal("PHOTON / JOINED LOBBY", Start.m_FSM.ActiveStateName);

        StartGame(2);
        // No returns to game setup with the cause name as its error text and its controls usable
        // again. Create Game then retries, and a second failure takes the same path.
        Type("fail ExceptionOnConnect", "uiSystemDialog OnNo");
        Assert.Equal("ExceptionOnConnect", Start.m_GameConfig.m_ErrorText.text);
        Assert.True(Start.m_GameConfig.m_CanvasGroup.interactable);
        Type("click uiStartGame/m_GameConfig/m_CreateGame", "wait 0.1", "fail DisconnectByServerLogic");
        Assert.Equal("Fail To Connect", Dialog.m_Title.text);
        Type("uiSystemDialog OnNo");
        Assert.Equal("DisconnectByServerLogic", Start.m_GameConfig.m_ErrorText.text);

        EnterWaitingRoom();
        // Losing the connection inside a room gives its own dialog and drops the room, and Yes
        // reloads the title.
        Type("fail DisconnectByServerTimeout");
        Assert.Equal("You Have Disconnected", Dialog.m_Title.text);
        Assert.Null(PhotonNetwork.room);
        uiStartGame before = Start;
        Type("uiSystemDialog OnYes", "wait 0.1");
        Assert.NotSame(before, Start);
    }

    [Fact]
    public void AFailedJoinShowsItsErrorOnTheCurrentScreen()
    {
        StartGame(2);
        EngineLoop.RunFrames(2);
        // Two frames reach the lobby first. Joining a missing room then puts the server's code and
        // message into game setup, the screen that is current at that point.
        PhotonNetwork.JoinRoom("gone");
        EngineLoop.RunFrame();
        Assert.Equal("32758 Game does not exist ", Start.m_GameConfig.m_ErrorText.text);

        // 'room Room7' adds a listed room. Joining it fails as full, which opens a dialog while
        // the lobby's input is locked.
        Type("room Room7", "uiStartGame ShowLobby", "uiStartGame/m_Lobby SelectRoom 0", "uiStartGame/m_Lobby OnJoin");
        Assert.Equal("Room7", Start.m_Lobby.m_Rooms[0].m_UI.m_Name.text);
        Assert.Equal("Error Game Full", Dialog.m_Title.text);
        Assert.False(Start.m_Lobby.m_CanvasGroup.interactable);
        // The highlight is cleared by hand so the checks below show that Yes restores it along
        // with the lobby's input.
        Start.m_Lobby.m_RoomSelected.m_UI.SetSelected(false);
        Type("uiSystemDialog OnYes");
        Assert.True(Start.m_Lobby.m_CanvasGroup.interactable);
        Assert.True(Start.m_Lobby.m_RoomSelected.m_UI.m_Highlight.gameObject.activeSelf);
    }

    [Fact]
    public void AnAcceptedLobbyInviteRestartsIntoTheInvitedRoomsRegion()
    {
        Scene.Title();
        string version = FTKVersion.Instance.GetVersionFull();
        // Join info holds three '|' fields: room, region and game version. Lobby 7 has a version
        // that does not match, so its invite leaves the same uiStartGame in place.
        SteamMatchmaking.SetLobbyData(new CSteamID(7), "joininfo", "Room7|eu|old");
        SteamMatchmaking.SetLobbyData(new CSteamID(8), "joininfo", "Room8|jp|" + version);
        uiStartGame before = Start;
        Type("invite 7", "wait 0.1");
        Assert.Same(before, Start);

        // Lobby 8 matches the running version. Accepting it reloads the title, joins the lobby
        // without a best-server check and keeps the room name and region for a direct join.
        List<string> log = Log();
        Type("invite 8", "wait 0.1");
        Assert.NotSame(before, Start);
        Assert.Equal("PHOTON / JOINED LOBBY", Start.m_FSM.ActiveStateName);
        Assert.DoesNotContain("Checking for best server", log);
        Assert.Equal("Room8", uiStartGame.gJoinDirectRoomName);
        Assert.Equal(CloudRegionCode.jp, uiStartGame.gJoinDirectRegion);
        before = Start;
        // The joined-lobby callback switches to multiplayer, and after a wait the title reloads
        // into NewGameLoadScene.
        Type("uiStartGame _OnJoinedLobby");
        Assert.Equal(GameLogic.GameMode.Multiplayer, GameLogic.Instance.m_GameMode);
        Type("wait 0.1");
        Assert.NotSame(before, Start);
        Assert.Equal("NewGameLoadScene", Start.m_FSM.ActiveStateName);
    }
}
