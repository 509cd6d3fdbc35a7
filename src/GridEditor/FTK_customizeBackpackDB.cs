/*
 * Finds backpack cosmetic rows by enum ID or by name in the shared table that TableManager hands
 * out. By-name lookups use FTK_customizeBackpack.GetEnum first, and GetEntry turns a failed lookup
 * into null with a warning.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_customizeBackpackDB : GEDataArray<FTK_customizeBackpack>
    {
        public FTK_customizeBackpackDB()
            : base()
        {
        }

        /// <summary>
        /// For example, "BACKPACKSANTA" gives 12 because case is ignored. An unmatched or null name
        /// gives -1, which is also ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_customizeBackpack.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_customizeBackpack.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// Catches the base lookup's ArgumentException, logs the missing ID, and returns null in
        /// place of the entry.
        /// </summary>
        public FTK_customizeBackpack GetEntry(FTK_customizeBackpack.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_customizeBackpackDB");
                return null;
            }
        }

        public static FTK_customizeBackpack Get(FTK_customizeBackpack.ID _id)
        {
            return TableManager.Instance.Get<FTK_customizeBackpackDB>().GetEntry(_id);
        }

        public static FTK_customizeBackpack Get(string _s)
        {
            return TableManager.Instance.Get<FTK_customizeBackpackDB>().GetEntry(FTK_customizeBackpack.GetEnum(_s));
        }

        public static FTK_customizeBackpackDB GetDB()
        {
            return TableManager.Instance.Get<FTK_customizeBackpackDB>();
        }
    }
}
