/*
 * Finds downloadable content rows by ID or name in the table TableManager provides. A by-name
 * lookup that fails to parse is searched as None.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_dlcDB : GEDataArray<FTK_dlc>
    {
        public FTK_dlcDB()
            : base()
        {
        }

        /// <summary>
        /// Case-insensitive, so "backersplus" gives 1. Unknown or null names give -1, equal to
        /// ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_dlc.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_dlc.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// Turns an ArgumentException from the base lookup into a logged warning and a null result.
        /// </summary>
        public FTK_dlc GetEntry(FTK_dlc.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_dlcDB");
                return null;
            }
        }

        public static FTK_dlc Get(FTK_dlc.ID _id)
        {
            return TableManager.Instance.Get<FTK_dlcDB>().GetEntry(_id);
        }

        public static FTK_dlc Get(string _s)
        {
            return TableManager.Instance.Get<FTK_dlcDB>().GetEntry(FTK_dlc.GetEnum(_s));
        }

        public static FTK_dlcDB GetDB()
        {
            return TableManager.Instance.Get<FTK_dlcDB>();
        }
    }
}
