using System;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// A lore store category; categories sharing a sort priority fill one row of the store.
    /// m_DisplayName and m_CategoryDescription are text keys.
    /// </summary>
    [Serializable]
    public class FTK_loreCategory : GEDataBase
    {
        public enum ID
        {
            None = -1,
            heroes = 0,
            places = 1,
            relics = 2,
            creatures = 3,
        }

        public int m_SortPriority;
        public string m_DisplayName = string.Empty;
        public string m_CategoryDescription = string.Empty;

        public static FTK_loreCategory.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_loreCategory.ID)System.Enum.Parse(typeof(FTK_loreCategory.ID), _id, true);
            }
            catch (ArgumentException)
            {
                Debug.LogWarning(_id + "- not found in " + "FTK_loreCategory");
                return FTK_loreCategory.ID.None;
            }
        }
    }
}
