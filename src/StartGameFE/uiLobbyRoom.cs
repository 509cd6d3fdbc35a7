/*
 * A lobby room row with a name label and a highlight that shows only while the row is selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StartGameFE
{
    public class uiLobbyRoom : FTKSelectable
    {
        public Transform m_Highlight;
        public Text m_Name;

        public void SetSelected(bool _selected)
        {
            m_Highlight.gameObject.SetActive(_selected);
        }
    }
}
