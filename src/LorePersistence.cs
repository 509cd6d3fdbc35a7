/*
 * Stores the lore total in PlayerPrefs under one fixed key. Per-entry unlock, reveal and statistic
 * counter values go under keys made from that key, a fixed infix and the enum value's name.
 * Pending points build up in a field and reach the stored total only when CommitPendingLores runs.
 */
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// The player's lore: the total and the revealed and unlocked entries, kept in PlayerPrefs across
/// runs. Cloud availability and pending points last for the run only.
/// </summary>
public class LorePersistence : MonoBehaviour
{
    private const string LORE_KEY = "Lore";

    private static LorePersistence gInstance;

    public static LorePersistence Instance
    {
        get
        {
            if (gInstance == null)
            {
                // The Instance getter looks the component up once and caches it, and creates a new
                // GameObject with the component when the scene has none, so it never returns null.
                gInstance = Object.FindObjectOfType<LorePersistence>();
                if (gInstance == null)
                {
                    gInstance = new GameObject("LorePersistence").AddComponent<LorePersistence>();
                }
            }
            return gInstance;
        }
    }

    public Dictionary<FTK_loreItem.ID, bool> m_CloudAvailable = new Dictionary<FTK_loreItem.ID, bool>();

    public int m_PendingLorePoints;

    public int GetLore()
    {
        return PlayerPrefs.GetInt(LORE_KEY);
    }

    public void SetLore(int _lore)
    {
        PlayerPrefs.SetInt(LORE_KEY, _lore);
    }

    public void CommitPendingLores()
    {
        // Zero pending points skips the write. For example, a stored total of 10 with 5 pending
        // stores 15 and resets the pending count to 0.
        if (m_PendingLorePoints != 0)
        {
            SetLore(GetLore() + m_PendingLorePoints);
            m_PendingLorePoints = 0;
        }
    }

    public bool IsUnlock(FTK_loreItem.ID _id)
    {
        // A key that was never set reads as 0, so an entry that was never unlocked returns false;
        // IsReveal works the same way.
        return PlayerPrefs.GetInt(LORE_KEY + "Unlock_" + _id) == 1;
    }

    public void Unlock(FTK_loreItem.ID _id)
    {
        PlayerPrefs.SetInt(LORE_KEY + "Unlock_" + _id, 1);
    }

    public bool IsReveal(FTK_loreItem.ID _id)
    {
        return PlayerPrefs.GetInt(LORE_KEY + "Reveal_" + _id) == 1;
    }

    public void Reveal(FTK_loreItem.ID _id)
    {
        PlayerPrefs.SetInt(LORE_KEY + "Reveal_" + _id, 1);
    }

    public int GetCounterValue(FTK_statistic.ID _counter)
    {
        return PlayerPrefs.GetInt(LORE_KEY + "Counter_" + _counter);
    }

    public void SaveCounter(FTK_statistic.ID _counter, int _value)
    {
        PlayerPrefs.SetInt(LORE_KEY + "Counter_" + _counter, _value);
    }
}
