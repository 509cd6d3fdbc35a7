using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using FullInspector;
using UnityEngine;

/// <summary>
/// A saved run: its summary and the serialized game and players.
/// </summary>
[Serializable]
public class GameSerialize
{
    [Serializable]
    public class GameInfo
    {
        public string m_GameDefinition;
        public GameLogic.GameMode m_GameType;
        public DateTime m_SaveTime;
        public GameDifficulty.DifficultyType m_DiffType;
        public TimeOfDayProperties.TimeOfDay m_TOD;
        public GridEditor.FTK_realm.ID[] m_PreferredStartRealms;
    }

    [Serializable]
    public class GameStates
    {
        public bool m_IsAutoSave;
    }

    public GameInfo m_GameInfo = new GameInfo();
    public GameStates m_GameStates = new GameStates();
    public PlayerSerialize[] m_PlayerSerialize = new PlayerSerialize[0];
    public BoardMap m_Map;

    public static byte[] Compress(string _content)
    {
        MemoryStream output = new MemoryStream();
        using (GZipStream zip = new GZipStream(output, CompressionLevel.Optimal))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(_content);
            zip.Write(bytes, 0, bytes.Length);
        }
        return output.ToArray();
    }

    /// <summary>
    /// A file's content: gzipped as Compress writes it, or plain as the old saves kept it.
    /// </summary>
    public static string Decompress(byte[] _data)
    {
        if (_data.Length < 2 || _data[0] != 0x1f || _data[1] != 0x8b)
        {
            return Encoding.UTF8.GetString(_data);
        }
        using (GZipStream zip = new GZipStream(new MemoryStream(_data), CompressionMode.Decompress))
        using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// The run's summary, or null when the file is not a save.
    /// </summary>
    public static GameInfo GetGameInfo(string _file)
    {
        try
        {
            return GetGameSerialize(_file).m_GameInfo;
        }
        catch (Exception e)
        {
            Debug.LogError("Not a saved game: " + _file + " (" + e.Message + ")");
            return null;
        }
    }

    public static GameSerialize GetGameSerialize(string _file)
    {
        string content = Decompress(File.ReadAllBytes(_file));
        GameSerialize gs = SerializationHelpers.DeserializeFromContent<GameSerialize, FullSerializerSerializer>(content);
        if (gs == null)
        {
            throw new InvalidDataException("empty save");
        }
        return gs;
    }

    /// <summary>
    /// The run is read and its board built, from the map the save holds or, where it holds none,
    /// from its adventure's map data; a file that is not a save only logs the error.
    /// </summary>
    public static void Load(string _file, uiStartGame.OnLoadGameFinishedDelegate _callOnFinished)
    {
        GameSerialize gs;
        try
        {
            gs = GetGameSerialize(_file);
        }
        catch (Exception e)
        {
            Debug.LogError("Load game failed: " + _file + " (" + e.Message + ")");
            return;
        }
        GameStart.Instance.CreateGameBoard(gs.m_Map);
        _callOnFinished(gs);
    }

    /// <summary>
    /// Once the saved characters are made, the run goes on at the round of the day that has the
    /// saved time of day, with the first character's turn.
    /// </summary>
    public void DeserializeFinal(Action _callOnFinished)
    {
        GameFlow.Instance.m_RoundCount = Math.Max(0, Array.IndexOf(FTKHub.Instance.m_TimeOfDayProperties.m_TimeOfDayForRound, m_GameInfo.m_TOD));
        GameFlow.Instance.SyncMember("m_RoundCount");
        GameFlow.Instance.m_StartTurnIndex = 0;
        GameFlow.Instance.SyncMember("m_StartTurnIndex");
        GameFlowMC.Instance.RPCAllSelf("SetPlayerCurrentTurn", GameFlowMC.Instance.m_PlayerInfos[0].m_FTKPlayerID);
        _callOnFinished();
    }
}
