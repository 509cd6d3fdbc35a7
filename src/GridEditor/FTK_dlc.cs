/*
 * Holds one downloadable content entry with a description and store app IDs. IsPurchased asks the
 * publishing platform whether the entry is owned, and GetEnum maps names to IDs.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_dlc : GEDataBase
    {
        public enum ID
        {
            None = -1, // SHARED
            Backers = 0,
            BackersPlus = 1,
        }

        /// <summary>
        /// These three strings start as empty strings rather than null.
        /// </summary>
        public string m_Description = string.Empty;
        public string m_SteamAppId = string.Empty;
        public string m_GOGAppId = string.Empty;

        public FTK_dlc()
            : base()
        {
        }

        /// <summary>
        /// Ownership is not stored here; each call asks PublishPlatform.Instance, passing this
        /// entry.
        /// </summary>
        public bool IsPurchased()
        {
            return PublishPlatform.Instance.HasDLC( this );
        }

        public static FTK_dlc.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_dlc.ID)System.Enum.Parse(typeof(FTK_dlc.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_dlc" );
                return FTK_dlc.ID.None;
            }
        }
    }
}
