/*
 * Maps item names and IDs to their entries, with static Get and GetDB reaching the instance
 * through TableManager.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// Lookup table of items, keyed by FTK_itembase.ID.
    /// </summary>
    public class FTK_itemsDB : GEDataArray<FTK_itembase>
    {
        /// <summary>
        /// Parses the name case-insensitively, so "HERBRED" gives 3; an unknown, empty or null name
        /// gives -1.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_itembase.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        /// <summary>
        /// An ArgumentException from GetEntryByInt is logged as a warning and yields null.
        /// </summary>
        public FTK_itembase GetEntry(FTK_itembase.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_itemsDB");
                return null;
            }
        }

        /// <summary>
        /// Checks by the enum's int value, which is the same key that GetEntry uses.
        /// </summary>
        public bool IsContain(FTK_itembase.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// Fetches the table through GetDB on each call, so a missing entry yields null rather than
        /// throwing.
        /// </summary>
        public static FTK_itembase Get(FTK_itembase.ID _enumID)
        {
            return GetDB().GetEntry(_enumID);
        }

        public static FTK_itemsDB GetDB()
        {
            return TableManager.Instance.Get<FTK_itemsDB>();
        }
    }
}
