/*
 * Holds one helmet cosmetic: a Helmet and a display name that is localized on request. GetEnum
 * converts helmet names to IDs.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_customizeHelmet : GEDataBase
    {
        /// <summary>
        /// helmetNone is an ordinary member with value 3. It is distinct from None at -1, which
        /// GetEnum returns when a parse fails.
        /// </summary>
        public enum ID
        {
            None = -1, // SHARED
            helmetBucket = 0,
            helmetMoose = 1,
            helmetWinter = 2,
            helmetNone = 3,
            helmetTophat = 4,
            helmetExplorer = 5,
            helmetKS = 6,
            helmetDemon = 7,
            helmetMasquerade = 8,
            helmetNoble = 9,
            helmetCultist = 10,
            helmetMead = 11,
            helmetSailor = 12,
            helmetPumpkin = 13,
            helmetSanta = 14,
            helmetNewYear = 15,
            helmetStPatrick = 16,
            helmetEaster = 17,
        }

        public string m_DisplayName;
        public Helmet m_Helmet;

        public FTK_customizeHelmet()
            : base()
        {
        }

        /// <summary>
        /// Each call runs m_DisplayName through the TextMenu localization lookup.
        /// </summary>
        public string GetDisplayName()
        {
            return FTKHub.Localized<Google2u.TextMenu>( m_DisplayName );
        }

        /// <summary>
        /// Parsing ignores case, so "HELMETSANTA" resolves to helmetSanta. Anything unmatched logs
        /// a warning and returns None.
        /// </summary>
        public static FTK_customizeHelmet.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_customizeHelmet.ID)System.Enum.Parse(typeof(FTK_customizeHelmet.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_customizeHelmet" );
                return FTK_customizeHelmet.ID.None;
            }
        }
    }
}
