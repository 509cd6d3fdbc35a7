/*
 * Rebuilds the player rows each time a new list arrives, keeping the ids and inclusion flags from
 * that call. The rows are rebuilt in full every time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StartGameFE
{
    /// <summary>
    /// The online room's player list as the host last sent it; players left out of the party show in italics.
    /// </summary>
    public class WaitingRoom : uiScreen
    {
        public Transform m_PlayerRoot;
        public Text m_PlayerPrefab;

        [System.NonSerialized]
        public int[] m_PhotonIDs = new int[0];
        [System.NonSerialized]
        public bool[] m_Included = new bool[0];
        [System.NonSerialized]
        public List<Text> m_PlayerTexts = new List<Text>();

        public void RefreshPlayerList(int[] _photonIDs, string[] _playerNames, bool[] _included)
        {
            // The arrays are stored as given, not copied, so later changes the caller makes to
            // them show here too.
            m_PhotonIDs = _photonIDs;
            m_Included = _included;
            // Old rows are destroyed before new ones are made, so the list never holds rows from
            // two calls.
            foreach (Text t in m_PlayerTexts)
            {
                Destroy(t.gameObject);
            }
            m_PlayerTexts.Clear();
            // _playerNames and _included are read at each index of _photonIDs, so both need at
            // least as many entries.
            for (int i = 0; i < _photonIDs.Length; ++i)
            {
                Text t = Instantiate(m_PlayerPrefab, m_PlayerRoot);
                t.text = _playerNames[i];
                t.fontStyle = _included[i] ? FontStyle.Normal : FontStyle.Italic;
                t.gameObject.SetActive(true);
                m_PlayerTexts.Add(t);
            }
        }
    }
}
