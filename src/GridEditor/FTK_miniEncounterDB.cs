/*
 * Looks up mini encounters by enum through the keyed table, and a name that matches no member
 * becomes -1.
 */
using System;

namespace GridEditor
{
    public class FTK_miniEncounterDB : GEDataArray<FTK_miniEncounter>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_miniEncounter.ID), _id, true);
            }
            catch (ArgumentException)
            {
                return -1;
            }
        }

        public FTK_miniEncounter GetEntry(FTK_miniEncounter.ID _enumID)
        {
            // Nothing is caught here, so GetEntryByInt's ArgumentException for a missing key
            // reaches the caller.
            return GetEntryByInt((int)_enumID);
        }

        public static FTK_miniEncounterDB GetDB()
        {
            return TableManager.Instance.Get<FTK_miniEncounterDB>();
        }
    }
}
