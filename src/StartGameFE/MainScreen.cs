using UnityEngine;

namespace StartGameFE
{
    /// <summary>
    /// The title's main menu; marks the lore store while new lore waits there.
    /// </summary>
    public class MainScreen : uiScreen
    {
        public const string NEW_LORE = "NewLore";

        public Transform m_NewLoreMarker;

        public override void Show()
        {
            base.Show();
            m_NewLoreMarker.gameObject.SetActive(PlayerPrefs.GetInt(NEW_LORE, 0) == 1);
        }
    }
}
