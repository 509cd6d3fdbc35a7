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
