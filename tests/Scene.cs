using System.IO;
using UnityEngine;

/// <summary>
/// A fresh engine, a fresh data folder and the host's title scene, as the start makes them.
/// </summary>
public static class Scene
{
    public static string Title()
    {
        string data = Empty();
        TitleScene.Build();
        EngineLoop.RunFrame();
        return data;
    }

    /// <summary>
    /// The typed commands of the title screen up to character creation of a new single-player
    /// game: the board is built and the slots are shown after the camera's pan.
    /// </summary>
    public static string CharacterCreation()
    {
        string data = Title();
        Shell shell = new Shell();
        foreach (string line in new[] { "uiStartGame OnPrepareToDie", "wait 0.1", "uiStartGame ShowStartPage", "uiStartGame ShowGameConfig",
            "click uiStartGame/m_GameConfig/m_CreateGame", "wait 0.1", "uiStartGame _OnJoinedLobby", "wait 0.1", "uiStartGame _OnJoinedRoom",
            "uiStartGame ShowCreateCharacterMC", "wait 1.5" })
        {
            shell.Execute(line);
        }
        return data;
    }

    /// <summary>
    /// A new single-player game in the world: every slot made ready as it stands, the way in
    /// taken, and the first character's turn begun.
    /// </summary>
    public static string World()
    {
        string data = CharacterCreation();
        Shell shell = new Shell();
        for (int i = 0; i < uiStartGame.Instance.m_CreateUIs.Count; ++i)
        {
            shell.Execute("Slot" + i + "/m_CreateUIPrefab(Clone) SetReady true");
        }
        foreach (string line in new[] { "click m_EnterFahrulButton", "wait 0.6", "uiStartGame StartGame", "wait 1" })
        {
            shell.Execute(line);
        }
        return data;
    }

    /// <summary>
    /// Ends every character's turn for that many rounds, each turn once the round no longer waits.
    /// </summary>
    public static void EndRounds(Shell _shell, int _rounds)
    {
        for (int i = 0; i < _rounds * FTKHub.Instance.m_CharacterOverworlds.Count; ++i)
        {
            WaitRound(_shell);
            _shell.Execute("GameFlowMC EndTurn");
        }
        _shell.Execute("wait 0.1");
    }

    /// <summary>
    /// Runs frames while a manager holds the round, as the next turn waits for it.
    /// </summary>
    public static void WaitRound(Shell _shell)
    {
        while (GameFlowMC.Instance.IsRoundWaiting)
        {
            _shell.Execute("wait 0.1");
        }
    }

    public static string Empty()
    {
        PhotonNetwork.Disconnect();
        EngineLoop.RunFrame();
        EngineLoop.Reset();
        string data = Path.Combine(Path.GetTempPath(), "ftk-tests", Path.GetRandomFileName());
        Application.persistentDataPath = data;
        return data;
    }
}
