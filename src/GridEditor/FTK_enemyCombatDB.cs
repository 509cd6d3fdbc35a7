/*
 * Maps enemy names and IDs to table entries, with the static Get reaching the instance through
 * TableManager.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// Lookup table of enemies, keyed by FTK_enemyCombat.ID.
    /// </summary>
    public class FTK_enemyCombatDB : GEDataArray<FTK_enemyCombat>
    {
        /// <summary>
        /// Parses the name case-insensitively, so "Bandit" gives 2. An unknown, empty or null name
        /// gives -1, because ArgumentNullException is also an ArgumentException.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_enemyCombat.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        /// <summary>
        /// An ArgumentException from GetEntryByInt is logged as a warning and yields null.
        /// </summary>
        public FTK_enemyCombat GetEntry(FTK_enemyCombat.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_enemyCombatDB");
                return null;
            }
        }

        /// <summary>
        /// Fetches the table from TableManager on each call and goes through GetEntry, so a missing
        /// entry yields null.
        /// </summary>
        public static FTK_enemyCombat Get(FTK_enemyCombat.ID _id)
        {
            return TableManager.Instance.Get<FTK_enemyCombatDB>().GetEntry(_id);
        }
    }
}
