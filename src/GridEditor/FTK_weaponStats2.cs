using System;

namespace GridEditor
{
    /// <summary>
    /// A weapon; SkillType names the character skills weapons and rewards act on.
    /// </summary>
    [Serializable]
    public class FTK_weaponStats2 : GEDataBase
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
