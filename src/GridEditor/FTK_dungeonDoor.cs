/*
 * Holds one dungeon door type: a display string and the slot outputs used for an ordinary bash and
 * a skilled bash. GetEnum parses door names to IDs.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_dungeonDoor : GEDataBase
    {
        public enum ID
        {
            None = -1, // SHARED
            woodDoor = 0,
            stoneDoor = 1,
            metalDoor = 2,
            magicDoor = 3,
        }

        public string m_Display = "#######";
        /// <summary>
        /// Both outputs have defaults, so a row that sets neither still gets doorBash and
        /// skilledDoorBash.
        /// </summary>
        public FTK_slotOutput.ID m_Bash = FTK_slotOutput.ID.doorBash;//Default = doorBash
        public FTK_slotOutput.ID m_SkilledBash = FTK_slotOutput.ID.skilledDoorBash;//Default = skilledDoorBash


        public FTK_dungeonDoor()
            : base()
        {
        }

        /// <summary>
        /// Unknown names log a warning and become None.
        /// </summary>
        public static FTK_dungeonDoor.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_dungeonDoor.ID)System.Enum.Parse(typeof(FTK_dungeonDoor.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_dungeonDoor" );
                return FTK_dungeonDoor.ID.None;
            }
        }
    }
}
