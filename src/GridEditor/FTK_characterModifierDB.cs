/*
 * Finds character modifier table entries by enum ID or by name, using the generic array table this
 * class extends. A name becomes an integer through a case-insensitive enum parse. The static
 * helpers fetch the shared table from TableManager on every call, then run the instance lookup on
 * it.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_characterModifierDB : GEDataArray<FTK_characterModifier>
    {
        public FTK_characterModifierDB()
            : base()
        {
        }

        /// <summary>
        /// Enum.Parse ignores case here and also accepts numeric text. A null or unmatched name
        /// reaches the catch, so any unknown name gives -1 instead of throwing.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_characterModifier.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_characterModifier.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup is logged as a warning and turned into a null
        /// result, so callers must handle null.
        /// </summary>
        public FTK_characterModifier GetEntry(FTK_characterModifier.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_characterModifierDB");
                return null;
            }
        }

        public static FTK_characterModifier Get(FTK_characterModifier.ID _id)
        {
            return TableManager.Instance.Get<FTK_characterModifierDB>().GetEntry(_id);
        }

        public static FTK_characterModifier Get(string _s)
        {
            return TableManager.Instance.Get<FTK_characterModifierDB>().GetEntry(FTK_characterModifier.GetEnum(_s));
        }

        public static FTK_characterModifierDB GetDB()
        {
            return TableManager.Instance.Get<FTK_characterModifierDB>();
        }
    }
}
