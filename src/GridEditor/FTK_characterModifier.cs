using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_characterModifier : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }

        public enum ModType
        {
            StatMod,
            DefendAttackOther,
        }

        public static string GetModDisplay(FTK_characterModifier _modifier, bool _format)
        {
            throw new System.NotImplementedException();
        }

        public static FTK_characterModifier.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_characterModifier.ID)System.Enum.Parse(typeof(FTK_characterModifier.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_id + "- not found in " + "FTK_characterModifier");
                return FTK_characterModifier.ID.None;
            }
        }
    }
}
