/*
 * Maps decay-time names and IDs to their table entries.
 */
using System;

namespace GridEditor
{
    public class FTK_hexDecayTimeDB : GEDataArray<FTK_hexDecayTime>
    {
        /// <summary>
        /// Parses the name case-insensitively, so "veryslow" gives 3; a name that is not found
        /// gives -1.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_hexDecayTime.ID), _id, true);
            }
            catch (ArgumentException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Passes the enum's int value straight to GetEntryByInt, with no catch.
        /// </summary>
        public static FTK_hexDecayTime Get(FTK_hexDecayTime.ID _id)
        {
            return TableManager.Instance.Get<FTK_hexDecayTimeDB>().GetEntryByInt((int)_id);
        }
    }
}
