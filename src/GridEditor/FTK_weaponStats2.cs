using System;

namespace GridEditor
{
    /// <summary>
    /// A weapon, an item of its own table; SkillType names the character skills weapons and rewards act on.
    /// </summary>
    [Serializable]
    public class FTK_weaponStats2 : FTK_itembase
    {
        public enum SkillType
        {
            toughness,
            fortitude,
            talent,
            vitality,
            awareness,
            quickness,
            luck,
        }
    }
}
