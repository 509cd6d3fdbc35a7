/*
 * Finds dungeon door rows by ID or name in the shared table from TableManager. Each static helper
 * fetches the table again, and GetEntry reports a missing row as null.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_dungeonDoorDB : GEDataArray<FTK_dungeonDoor>
    {
        public FTK_dungeonDoorDB()
            : base()
        {
        }

        /// <summary>
        /// Ignores case, so "MagicDoor" gives 3. An unknown or null name gives -1, which is
        /// ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_dungeonDoor.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_dungeonDoor.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup is caught here, logged, and returned as null.
        /// </summary>
        public FTK_dungeonDoor GetEntry(FTK_dungeonDoor.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_dungeonDoorDB");
                return null;
            }
        }

        public static FTK_dungeonDoor Get(FTK_dungeonDoor.ID _id)
        {
            return TableManager.Instance.Get<FTK_dungeonDoorDB>().GetEntry(_id);
        }

        public static FTK_dungeonDoor Get(string _s)
        {
            return TableManager.Instance.Get<FTK_dungeonDoorDB>().GetEntry(FTK_dungeonDoor.GetEnum(_s));
        }

        public static FTK_dungeonDoorDB GetDB()
        {
            return TableManager.Instance.Get<FTK_dungeonDoorDB>();
        }
    }
}
