using UnityEngine;

namespace StartGameFE
{
    public class uiLobbyRoom : FTKSelectable
    {
        public Transform m_Highlight;

        public void SetSelected(bool _selected)
        {
            m_Highlight.gameObject.SetActive(_selected);
        }
    }
}
