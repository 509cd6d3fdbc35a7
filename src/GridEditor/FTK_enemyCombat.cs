using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_enemyCombat : GEDataBase
    {
        public enum ID
        {
            None = -1,
            wolfA = 0,
            wolfB = 1,
            bandit = 2,
        }

        public enum DestroyHex
        {
            None,
        }

        [Serializable]
        public class ItemDrops
        {
        }

        public CharacterEventListener m_EnemyAsset;
        public Weapon m_WeaponAsset;
    }
}
