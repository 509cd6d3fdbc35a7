using System;
using System.IO;
using System.IO.Compression;
using System.Text;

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

    public static GameInfo GetGameInfo(string _file)
    {
        throw new NotImplementedException();
    }

    public static GameSerialize GetGameSerialize(string _file)
    {
        throw new NotImplementedException();
    }

    public static void Load(string _file, uiStartGame.OnLoadGameFinishedDelegate _callOnFinished)
    {
        throw new NotImplementedException();
    }

    public void DeserializeFinal(Action _callOnFinished)
    {
        throw new NotImplementedException();
    }
}
