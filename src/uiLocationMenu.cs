using System.Collections.Generic;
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

    public uiLocationMenuEntry m_EntryPrefab;
    public Transform m_EntryRoot;

    [System.NonSerialized]
    public MiniHexInfo m_Location;
    [System.NonSerialized]
    public CharacterOverworld m_Cow;
    [System.NonSerialized]
    public List<uiLocationMenuEntry> m_Entries = new List<uiLocationMenuEntry>();

    static Dictionary<string, Entry[]> gEntries;

    /// <summary>
    /// The entries of a kind of location, kept in the LocationMenus data file by the location's class.
    /// </summary>
    public static Entry[] GetEntries(MiniHexInfo _location)
    {
        if (gEntries == null)
        {
            gEntries = Resources.Load<Dictionary<string, Entry[]>>("LocationMenus") ?? new Dictionary<string, Entry[]>();
        }
        Entry[] entries;
        return gEntries.TryGetValue(_location.GetType().Name, out entries) ? entries : new Entry[0];
    }

    /// <summary>
    /// One button for each entry the location offers this character; an entry whose handler has a Check
    /// method is left out while it answers false.
    /// </summary>
    public void Build(MiniHexInfo _location, CharacterOverworld _cow, bool _isStartOfTurn, bool _isPeep)
    {
        Clear();
        m_Location = _location;
        m_Cow = _cow;
        foreach (Entry entry in GetEntries(_location))
        {
            System.Reflection.MethodInfo check = _location.GetType().GetMethod(entry.m_Function + "Check");
            if (check != null && !(bool)check.Invoke(_location, new object[] { _cow, _isStartOfTurn }))
            {
                continue;
            }
            uiLocationMenuEntry button = Instantiate(m_EntryPrefab, m_EntryRoot);
            button.name = entry.m_Function;
            button.gameObject.SetActive(true);
            button.SetEntry(entry, this);
            button.EnableButton();
            _location.SetMenuEntryAppearance(_cow, _isStartOfTurn, button, _isPeep);
            m_Entries.Add(button);
        }
    }

    public void Clear()
    {
        foreach (uiLocationMenuEntry entry in m_Entries)
        {
            Destroy(entry.gameObject);
        }
        m_Entries.Clear();
    }
}
