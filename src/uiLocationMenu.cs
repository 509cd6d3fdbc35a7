using UnityEngine;

/// <summary>
/// The menu of a location's services.
/// </summary>
public class uiLocationMenu : MonoBehaviour
{
    [System.Serializable]
    public class Entry
    {
        public string m_Text0;
        public string m_Text1;
        public Sprite m_Image;
        public string m_Function;
        public bool m_PlaySound;
        public AkEventID m_SoundEventID;
    }

    [System.NonSerialized]
    public MiniHexInfo m_Location;
    [System.NonSerialized]
    public CharacterOverworld m_Cow;
}
