using UnityEngine;

namespace StartGameFE
{
    public class Lobby : uiScreen
    {
        public class RoomInfo
        {
            public uiLobbyRoom m_UI;
        }

        public CanvasGroup m_CanvasGroup;

        [System.NonSerialized]
        public RoomInfo m_RoomSelected;
    }
}
