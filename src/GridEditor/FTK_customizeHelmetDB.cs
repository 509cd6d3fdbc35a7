/*
 * Finds helmet cosmetic rows by ID or name in the table kept by TableManager. String lookups go
 * through FTK_customizeHelmet.GetEnum, so an unknown name is searched as None; GetEntry reports a
 * missing row as null.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_customizeHelmetDB : GEDataArray<FTK_customizeHelmet>
    {
        public FTK_customizeHelmetDB()
            : base()
        {
        }

        /// <summary>
        /// Returns the enum's integer for a case-insensitive name, such as 16 for
        /// "helmetstpatrick". Returns -1, the value of None, when the name is unknown or null.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_customizeHelmet.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_customizeHelmet.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup is logged as a warning and turned into null.
        /// </summary>
        public FTK_customizeHelmet GetEntry(FTK_customizeHelmet.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_customizeHelmetDB");
                return null;
            }
        }

        public static FTK_customizeHelmet Get(FTK_customizeHelmet.ID _id)
        {
            return TableManager.Instance.Get<FTK_customizeHelmetDB>().GetEntry(_id);
        }

        public static FTK_customizeHelmet Get(string _s)
        {
            return TableManager.Instance.Get<FTK_customizeHelmetDB>().GetEntry(FTK_customizeHelmet.GetEnum(_s));
        }

        public static FTK_customizeHelmetDB GetDB()
        {
            return TableManager.Instance.Get<FTK_customizeHelmetDB>();
        }
    }
}
