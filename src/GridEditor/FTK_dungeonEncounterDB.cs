/*
 * Stores dungeon encounter rows and finds them by ID or name through the table that TableManager
 * keeps. String lookups pass through FTK_dungeonEncounter.GetEnum first, so an unknown name is
 * searched as None.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_dungeonEncounterDB : GEDataArray<FTK_dungeonEncounter>
    {
        public FTK_dungeonEncounterDB()
            : base()
        {
        }

        /// <summary>
        /// Case is ignored, so "SEAKINGQUEST" gives 25. Anything unknown or null gives -1, the same
        /// integer as ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_dungeonEncounter.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_dungeonEncounter.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup is logged as a warning naming the ID and
        /// answered with null, so callers must check for it.
        /// </summary>
        public FTK_dungeonEncounter GetEntry(FTK_dungeonEncounter.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_dungeonEncounterDB");
                return null;
            }
        }

        public static FTK_dungeonEncounter Get(FTK_dungeonEncounter.ID _id)
        {
            return TableManager.Instance.Get<FTK_dungeonEncounterDB>().GetEntry(_id);
        }

        public static FTK_dungeonEncounter Get(string _s)
        {
            return TableManager.Instance.Get<FTK_dungeonEncounterDB>().GetEntry(FTK_dungeonEncounter.GetEnum(_s));
        }

        public static FTK_dungeonEncounterDB GetDB()
        {
            return TableManager.Instance.Get<FTK_dungeonEncounterDB>();
        }
    }
}
