/*
 * Holds one backpack cosmetic, pairing a GameObject with a display name that is localized on
 * request. GetEnum converts option names to IDs for the table that stores these rows.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_customizeBackpack : GEDataBase
    {
        /// <summary>
        /// The table class casts these numbers to integer keys, so two members sharing a number
        /// would reach the same row. None at -1 is also what a failed name parse returns.
        /// </summary>
        public enum ID
        {
            None = -1, // SHARED
            backpackMerchant = 0,
            backpackBarrel = 1,
            backpackWarrior = 2,
            backpackQuiver = 3,
            backpackKS = 4,
            backpackBasket = 5,
            backpackPelt = 6,
            backpackDemon = 7,
            backpackNoble = 8,
            backpackTreasureChest = 9,
            backpackSailor = 10,
            backpackPumpkin = 11,
            backpackSanta = 12,
            backpackValentine = 13,
        }

        public string m_DisplayName;
        public GameObject m_Backpack;

        public FTK_customizeBackpack()
            : base()
        {
        }

        /// <summary>
        /// Localizes m_DisplayName through the TextMenu table each time it is called.
        /// </summary>
        public string GetDisplayName()
        {
            return FTKHub.Localized<Google2u.TextMenu>( m_DisplayName );
        }

        /// <summary>
        /// Ignores case; an unmatched name logs a warning and returns None.
        /// </summary>
        public static FTK_customizeBackpack.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_customizeBackpack.ID)System.Enum.Parse(typeof(FTK_customizeBackpack.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_customizeBackpack" );
                return FTK_customizeBackpack.ID.None;
            }
        }
    }
}
