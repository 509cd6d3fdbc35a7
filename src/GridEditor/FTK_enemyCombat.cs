/*
 * An enemy data entry: its ID enum, the character asset, and the weapon asset it fights with.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_enemyCombat : GEDataBase
    {
        public enum ID
        {
            None = -1,
            wolfA = 0,
            wolfB = 1,
            bandit = 2,
            krakenHead = 3,
            wispA = 4,
            wispB = 5,
        }

        /// <summary>
        /// Parses the name case-insensitively, so "WOLFA" gives wolfA. An unknown name logs a
        /// warning and yields None.
        /// </summary>
        public static FTK_enemyCombat.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_enemyCombat.ID)System.Enum.Parse(typeof(FTK_enemyCombat.ID), _id, true);
            }
            catch (System.ArgumentException)
            {
                UnityEngine.Debug.LogWarning(_id + "- not found in " + "FTK_enemyCombat");
                return FTK_enemyCombat.ID.None;
            }
        }

        public enum DestroyHex
        {
            None,
        }

        [Serializable]
        public class ItemDrops
        {
        }

        public CharacterEventListener m_EnemyAsset;
        public Weapon m_WeaponAsset;
    }
}
