/*
 * Keys rows by a case-insensitive enum parse, with -1 for names that match no member. GetEntry
 * wraps GetEntryByInt so that a missing key gives a warning and null, and the static Get chains
 * GetDB and GetEntry.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// Lookup table of talking heads (the portraits that speak messages), keyed by FTK_talkingHead.ID.
    /// </summary>
    public class FTK_talkingHeadDB : GEDataArray<FTK_talkingHead>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_talkingHead.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        public FTK_talkingHead GetEntry(FTK_talkingHead.ID _enumID)
        {
            try
            {
                // Asking for None finds a row only if some row's id failed to parse and was filed
                // under -1, and otherwise it takes the warning path.
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_talkingHeadDB");
                return null;
            }
        }

        public static FTK_talkingHead Get(FTK_talkingHead.ID _id)
        {
            return GetDB().GetEntry(_id);
        }

        public static FTK_talkingHeadDB GetDB()
        {
            return TableManager.Instance.Get<FTK_talkingHeadDB>();
        }
    }
}
