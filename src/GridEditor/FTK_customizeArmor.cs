/*
 * Holds one cosmetic armor option: a female Armor, a male Armor, and a display name that is
 * localized on request. GetEnum maps option names to IDs, returning None for unknown names.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_customizeArmor : GEDataBase
    {
        public enum ID
        {
            None = -1, // SHARED
            cultist = 0,
            winter = 1,
            noble = 2,
            sailor = 3,
            pumpkin = 4,
            stpatrick = 5,
        }

        public string m_DisplayName;
        public Armor m_Female;
        public Armor m_Male;

        public FTK_customizeArmor()
            : base()
        {
        }

        /// <summary>
        /// Passes the stored name through the TextMenu localization lookup on every call; the
        /// result is not cached.
        /// </summary>
        public string GetDisplayName()
        {
            return FTKHub.Localized<Google2u.TextMenu>( m_DisplayName );
        }

        /// <summary>
        /// An unknown or null name logs a warning and returns ID.None.
        /// </summary>
        public static FTK_customizeArmor.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_customizeArmor.ID)System.Enum.Parse(typeof(FTK_customizeArmor.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_customizeArmor" );
                return FTK_customizeArmor.ID.None;
            }
        }
    }
}
