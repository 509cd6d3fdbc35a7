/*
 * Serves the lore entry table in three ways: the raw row array, a linear search by string id, and
 * the keyed lookup that logs a warning and returns null for a missing enum. GetDB and Get reach
 * the table through TableManager.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    public class FTK_loreItemDB : GEDataArray<FTK_loreItem>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_loreItem.ID), _id, true);
            }
            catch (ArgumentException)
            {
                return -1;
            }
        }

        public FTK_loreItem[] GetArray()
        {
            return m_Array;
        }

        public FTK_loreItem GetEntryByStringID(string _id)
        {
            // Matching is exact and case-sensitive, unlike GetIntFromID, and gives the first
            // matching row, or null when none matches.
            return System.Array.Find(m_Array, _e => _e.m_ID == _id);
        }

        public FTK_loreItem GetEntry(FTK_loreItem.ID _enumID)
        {
            try
            {
                return GetEntryByInt((int)_enumID);
            }
            catch (ArgumentException)
            {
                Debug.LogWarning(_enumID.ToString() + " - not found in " + "FTK_loreItemDB");
                return null;
            }
        }

        public static FTK_loreItem Get(FTK_loreItem.ID _id)
        {
            return GetDB().GetEntry(_id);
        }

        public static FTK_loreItemDB GetDB()
        {
            return TableManager.Instance.Get<FTK_loreItemDB>();
        }
    }
}
