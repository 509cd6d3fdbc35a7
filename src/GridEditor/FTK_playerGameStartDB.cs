/*
 * Maps names to class rows by a case-insensitive enum parse, giving -1 for a name that matches no
 * member.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// The character classes a new character can take, keyed by FTK_playerGameStart.ID.
    /// </summary>
    public class FTK_playerGameStartDB : GEDataArray<FTK_playerGameStart>
    {
        override public int GetIntFromID(string _id)
        {
            try
            {
                return (int)System.Enum.Parse(typeof(FTK_playerGameStart.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                return -1;
            }
        }

        public FTK_playerGameStart GetEntry(FTK_playerGameStart.ID _enumID)
        {
            // A missing key is not caught here, so GetEntryByInt's ArgumentException reaches the
            // caller, and GetDB returns the table TableManager holds.
            return GetEntryByInt((int)_enumID);
        }

        public static FTK_playerGameStartDB GetDB()
        {
            return TableManager.Instance.Get<FTK_playerGameStartDB>();
        }
    }
}
