/*
 * Looks up cosmetic armor rows by ID or name in the table registered with TableManager. Each
 * static helper fetches that table again and delegates to GetEntry, which reports a missing row as
 * null.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_customizeArmorDB : GEDataArray<FTK_customizeArmor>
    {
        public FTK_customizeArmorDB()
            : base()
        {
        }

        /// <summary>
        /// Matching ignores case, and numeric text such as "2" also parses. An unknown or null name
        /// gives -1, equal to ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_customizeArmor.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_customizeArmor.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// An ArgumentException from the base lookup becomes a logged warning and a null result.
        /// </summary>
        public FTK_customizeArmor GetEntry(FTK_customizeArmor.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_customizeArmorDB");
                return null;
            }
        }

        public static FTK_customizeArmor Get(FTK_customizeArmor.ID _id)
        {
            return TableManager.Instance.Get<FTK_customizeArmorDB>().GetEntry(_id);
        }

        /// <summary>
        /// GetEnum turns an unrecognized string into ID.None, logging its own warning, before the
        /// entry lookup runs.
        /// </summary>
        public static FTK_customizeArmor Get(string _s)
        {
            return TableManager.Instance.Get<FTK_customizeArmorDB>().GetEntry(FTK_customizeArmor.GetEnum(_s));
        }

        public static FTK_customizeArmorDB GetDB()
        {
            return TableManager.Instance.Get<FTK_customizeArmorDB>();
        }
    }
}
