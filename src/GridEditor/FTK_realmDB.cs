/*
 * Looks up realms by enum. A name that fails to parse maps to -1, and GetEntry logs a warning and
 * returns null for a key the table lacks, so GetEntryByInt's exception does not pass through.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_realmDB : GEDataArray<FTK_realm>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_realm.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        public FTK_realm GetEntry(FTK_realm.ID _enumID)
        {
            try
            {
                // Passing None, whose value is -1, ends in the warning too, unless some row's id
                // failed to parse and was filed under -1.
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_realmDB");
                return null;
            }
        }

        public static FTK_realmDB GetDB()
        {
            return TableManager.Instance.Get<FTK_realmDB>();
        }
    }
}
