/*
 * ScriptableObject asset holding a serialized list that pairs each enemy ID with its character
 * asset and weapon.
 */
using GridEditor;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BestiaryInfo : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public FTK_enemyCombat.ID m_Enemy;
        public CharacterEventListener m_Asset;
        public Weapon m_Weapon;
    }

    public List<Info> m_List;
}
