/*
 * Each Show rebuilds the room rows from the network's room list and keeps each row paired with its
 * room in m_Rooms. SelectRoom takes an index into that list, so indices follow the order rooms had
 * at the last Show. OnJoin joins the selected room by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StartGameFE
{
    /// <summary>
    /// The online rooms other players made, from the network's room list; one is selected and joined.
    /// </summary>
    public class Lobby : uiScreen
    {
        /// <summary>
        /// Holds a listed room and its row so that selection and joining can reach both.
        /// </summary>
        public class RoomInfo
        {
            public global::RoomInfo m_Room;
            public uiLobbyRoom m_UI;
        }

        public CanvasGroup m_CanvasGroup;
        public Transform m_RoomRoot;
        public uiLobbyRoom m_RoomPrefab;

        [System.NonSerialized]
        public List<RoomInfo> m_Rooms = new List<RoomInfo>();

        [System.NonSerialized]
        public RoomInfo m_RoomSelected;

        public override void Show()
        {
            // Rows from the previous Show are destroyed and the selection is cleared before the
            // list is read again.
            foreach (RoomInfo r in m_Rooms)
            {
                Destroy(r.m_UI.gameObject);
            }
            m_Rooms.Clear();
            m_RoomSelected = null;
            foreach (global::RoomInfo room in PhotonNetwork.GetRoomList())
            {
                uiLobbyRoom ui = Instantiate(m_RoomPrefab, m_RoomRoot);
                // A row shows the room's creator property when that is a string, and the room name
                // otherwise.
                ui.m_Name.text = room.CustomProperties["creator"] as string ?? room.Name;
                ui.SetSelected(false);
                ui.gameObject.SetActive(true);
                m_Rooms.Add(new RoomInfo { m_Room = room, m_UI = ui });
            }
            // OnJoin turns interaction off while a join is pending, so it is turned back on here.
            m_CanvasGroup.interactable = true;
            base.Show();
        }

        public void SelectRoom(int _index)
        {
            if (m_RoomSelected != null)
            {
                m_RoomSelected.m_UI.SetSelected(false);
            }
            // _index must lie within m_Rooms. The previous row's highlight is cleared first, so
            // only one row shows as selected.
            m_RoomSelected = m_Rooms[_index];
            m_RoomSelected.m_UI.SetSelected(true);
        }

        public void OnJoin()
        {
            if (m_RoomSelected == null)
            {
                return;
            }
            m_CanvasGroup.interactable = false;
            PhotonNetwork.JoinRoom(m_RoomSelected.m_Room.Name);
        }
    }
}
