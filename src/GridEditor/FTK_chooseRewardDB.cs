/*
 * Stores the reward rows and finds them by FTK_chooseReward.ID or by name through the shared
 * TableManager instance. String lookups first pass through FTK_chooseReward.GetEnum, so an unknown
 * name is looked up as ID.None.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_chooseRewardDB : GEDataArray<FTK_chooseReward>
    {
        public FTK_chooseRewardDB()
            : base()
        {
        }

        /// <summary>
        /// Names match regardless of case. An unknown or null name gives -1, the same integer as
        /// ID.None.
        /// </summary>
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_chooseReward.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1; // return -1 if it is not known
            }
        }

        public bool IsContain(FTK_chooseReward.ID _enumID)
        {
            return IsContainInt((int)_enumID);
        }

        /// <summary>
        /// If the base lookup throws an ArgumentException, this logs a warning and returns null, so
        /// callers must check the result.
        /// </summary>
        public FTK_chooseReward GetEntry(FTK_chooseReward.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_chooseRewardDB");
                return null;
            }
        }

        public static FTK_chooseReward Get(FTK_chooseReward.ID _id)
        {
            return TableManager.Instance.Get<FTK_chooseRewardDB>().GetEntry(_id);
        }

        public static FTK_chooseReward Get(string _s)
        {
            return TableManager.Instance.Get<FTK_chooseRewardDB>().GetEntry(FTK_chooseReward.GetEnum(_s));
        }

        public static FTK_chooseRewardDB GetDB()
        {
            return TableManager.Instance.Get<FTK_chooseRewardDB>();
        }
    }
}
