/*
 * Looks up lore categories by their enum. A name is parsed case-insensitively into an integer key,
 * GetEntry turns a missing key into a logged warning and null, and the static Get and GetDB reach
 * the one table that TableManager holds.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_loreCategoryDB : GEDataArray<FTK_loreCategory>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_loreCategory.ID), _id, true);
            }
            catch (ArgumentException)
            {
                // A name that matches no member gives -1, the value of None.
                return -1;
            }
        }

        public FTK_loreCategory GetEntry(FTK_loreCategory.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_loreCategoryDB");
                return null;
            }
        }

        public static FTK_loreCategory Get(FTK_loreCategory.ID _id)
        {
            return GetDB().GetEntry(_id);
        }

        public static FTK_loreCategoryDB GetDB()
        {
            return TableManager.Instance.Get<FTK_loreCategoryDB>();
        }
    }
}
