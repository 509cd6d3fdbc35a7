/*
 * Builds the entry list of a BestiaryInfo asset from a text file of enemy ID names, then spawns
 * the entries one at a time through inspector buttons. Process replaces the whole list, turning
 * each line into an enum value and looking up its asset and weapon in the combat database.
 * SetupNext instantiates the entry at m_Index and advances it, so m_Index is state shared across
 * repeated calls. Process does not reset m_Index.
 */
using System;
using System.Collections.Generic;
using System.IO;

using FullInspector;
using GridEditor;
using UnityEngine;

public class ProcessBestiary : BaseBehavior
{
    public BestiaryInfo m_Info;
    public int m_Index;

    /// <summary>
    /// Looks up the combat database entry for the ID twice, once for the enemy asset and once for
    /// the weapon asset, and appends the filled entry.
    /// </summary>
    static void Add(List<BestiaryInfo.Info> l, FTK_enemyCombat.ID _id)
    {
        BestiaryInfo.Info info = new BestiaryInfo.Info();
        info.m_Enemy = _id;
        info.m_Asset = FTK_enemyCombatDB.Get(info.m_Enemy).m_EnemyAsset;
        info.m_Weapon = FTK_enemyCombatDB.Get(info.m_Enemy).m_WeaponAsset;
        l.Add(info);
    }

    [InspectorButton]
    public void SetupNext()
    {
        // Spawns the entry at m_Index at the origin and advances the index. Entries whose m_Enemy
        // is None have a null asset and are stepped over.
        if (m_Info.m_List[m_Index].m_Enemy == FTK_enemyCombat.ID.None)
        {
            m_Index++;
            return;
        }
        var instanced = Instantiate(m_Info.m_List[m_Index].m_Asset);
        instanced.transform.position = Vector3.zero;
        instanced.transform.rotation = Quaternion.identity;
        instanced.RetrieveHolders();
        // The weapon gets its own instance, which is handed to the spawned character after
        // RetrieveHolders has run on it.
        var weap = Instantiate(m_Info.m_List[m_Index].m_Weapon);
        instanced.AssignWeapon(weap.gameObject, true);

        m_Index++;
    }

    [InspectorButton]
    public void Process()
    {
        m_Info.m_List = new List<BestiaryInfo.Info>();
        // This path is relative to the working directory, so it only resolves from the project
        // root.
        var lines = System.IO.File.ReadAllLines(".\\Assets\\code\\Tools\\BestiaryScreenshot\\ScreenShotList.txt".Replace('\\', Path.DirectorySeparatorChar));
        foreach (var line in lines)
        {
            try
            {
                // Enum.Parse throws on a name the enum lacks, and that sends the line to the
                // fallback with "A" appended.
                var conv = Enum.Parse(typeof(FTK_enemyCombat.ID), line);
                Add(m_Info.m_List, (FTK_enemyCombat.ID)conv);
            }
            catch (Exception)
            {
                var altLine = line + "A";
                try
                {
                    var conv = Enum.Parse(typeof(FTK_enemyCombat.ID), altLine);
                    Add(m_Info.m_List, (FTK_enemyCombat.ID)conv);
                }
                catch (Exception)
                {
                    // A line that matches neither form is logged and stored as a None placeholder,
                    // so list positions still follow the file's lines. SetupNext then steps over
                    // those positions.
                    Debug.Log(line);
                    BestiaryInfo.Info info = new BestiaryInfo.Info();
                    info.m_Enemy = FTK_enemyCombat.ID.None;
                    m_Info.m_List.Add(info);
                }

            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
