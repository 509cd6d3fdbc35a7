/*
 * Maps game parameter names and IDs to their table entries.
 */
using System;

namespace GridEditor
{
    public class FTK_gameParamsDB : GEDataArray<FTK_gameParams>
    {
        /// <summary>
        /// Parses the name case-insensitively; any ArgumentException, including for null, gives -1.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_gameParams.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        /// <summary>
        /// Passes the enum's int value straight to GetEntryByInt, with no catch.
        /// </summary>
        public static FTK_gameParams Get(FTK_gameParams.ID _id)
        {
            return TableManager.Instance.Get<FTK_gameParamsDB>().GetEntryByInt((int)_id);
        }
    }
}
