using UnityEngine;
using UnityEngine.UI;

namespace StartGameFE
{
    public class ResumeBrowser : uiScreen
    {
        public class RunInfo
        {
            public string m_Filename;
            public GameSerialize.GameInfo m_GameInfo;

            public RunInfo(string _filename, GameSerialize.GameInfo _gameInfo)
            {
                m_Filename = _filename;
                m_GameInfo = _gameInfo;
            }
        }

        public CanvasGroup m_CanvasGroup;
        public Text m_ErrorText;
    }
}
