/*
 * Looks up towns either by enum or by string id, and both go through GetEntry, which logs a
 * warning and returns null when the table lacks the key.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// Lookup table of towns, keyed by FTK_townStats.ID.
    /// </summary>
    public class FTK_townStatsDB : GEDataArray<FTK_townStats>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_townStats.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        public FTK_townStats GetEntry(FTK_townStats.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_townStatsDB");
                return null;
            }
        }

        public FTK_townStats GetEntryByStringID(string _id)
        {
            // The string "forestTown" parses to ForestTown, value 1. A name that matches no member
            // becomes -1, or None, and ends in GetEntry's null path, unless a row whose own id
            // failed to parse was filed under -1.
            return GetEntry((FTK_townStats.ID)GetIntFromID(_id));
        }

        public static FTK_townStatsDB GetDB()
        {
            return TableManager.Instance.Get<FTK_townStatsDB>();
        }
    }
}
