/*
 * Loads the game definitions asset from Resources on first access and keeps it for the rest of the
 * session.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game definitions (adventures and the tutorial), keyed by name, read once from Resources/GameDefinitions.
/// </summary>
public class GameDefManager : ScriptableObject
{
    static GameDefManager gGameDefManager;

    public static GameDefManager Instance
    {
        get
        {
            if (gGameDefManager == null)
            {
                gGameDefManager = Resources.Load<GameDefManager>("GameDefinitions");
                // This runs only once, on the first load, and gives each definition the name of
                // its dictionary key, so the two always match.
                foreach (KeyValuePair<string, GameDefinition> def in gGameDefManager.m_GameDefinitions)
                {
                    def.Value.name = def.Key;
                }
            }
            return gGameDefManager;
        }
    }

    public string m_FirstGameDef;

    public string m_TutorialGUID;

    public Dictionary<string, GameDefinition> m_GameDefinitions = new Dictionary<string, GameDefinition>();
}
