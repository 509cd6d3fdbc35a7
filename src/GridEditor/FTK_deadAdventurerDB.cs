/*
 * Stores dead-adventurer rows and finds them by ID or name through the shared TableManager table.
 * Name lookups convert through FTK_deadAdventurer.GetEnum first, so an unknown name is searched as
 * None.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_deadAdventurerDB : GEDataArray<FTK_deadAdventurer>
    {
        public FTK_deadAdventurerDB()
            : base()
        {
        }

        /// <summary>
        /// Case is ignored, so "CorpseWaterA" gives 50. An unknown or null name gives -1, the same
        /// as ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_deadAdventurer.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_deadAdventurer.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup is caught, logged as a warning with the ID's
        /// name, and returned as null.
        /// </summary>
        public FTK_deadAdventurer GetEntry(FTK_deadAdventurer.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_deadAdventurerDB");
                return null;
            }
        }

        public static FTK_deadAdventurer Get(FTK_deadAdventurer.ID _id)
        {
            return TableManager.Instance.Get<FTK_deadAdventurerDB>().GetEntry(_id);
        }

        public static FTK_deadAdventurer Get(string _s)
        {
            return TableManager.Instance.Get<FTK_deadAdventurerDB>().GetEntry(FTK_deadAdventurer.GetEnum(_s));
        }

        public static FTK_deadAdventurerDB GetDB()
        {
            return TableManager.Instance.Get<FTK_deadAdventurerDB>();
        }
    }
}
