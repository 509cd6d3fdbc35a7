/*
 * Holds one reward table row and turns it into a list of selectable reward choices. GetChoices
 * reads the flat reward fields in a fixed order and wraps each one that has a value in a
 * MultiChoose. Lore is resolved through the current game stage. GetEnum maps a name to an ID for
 * the table class that stores these rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace GridEditor
{
    [Serializable]
    public class FTK_chooseReward : GEDataBase
    {
        /// <summary>
        /// The table class casts these integers when it looks up entries, so renumbering a member
        /// changes which stored row its name reaches.
        /// </summary>
        public enum ID
        {
            None = -1, // SHARED
            CultDevice1 = 0,
            Chaos1 = 1,
            Chaos2 = 2,
            ChaosGenerator1 = 3,
            FishMarket = 4,
            WishingWell = 5,
            Trainer = 6,
        }

        /// <summary>
        /// GetChoices pairs each member with the value at the same index in m_StatChoiceValue and
        /// maps it one-to-one to a Mod choice type.
        /// </summary>
        public enum ChooseStatType
        {
            Armor,
            Resist,
            Evade,
            MaxHealth,
            MaxFocus,
            Toughness,
            Fortitude,
            Talent,
            Awareness,
            Quickness,
            Vitality,
            Luck
        }

        /// <summary>
        /// Any nonzero value, including a negative one, becomes a choice; zero adds nothing.
        /// </summary>
        public int m_Chaos;  //Default = 0
        public int m_Life;   //Default = 0
        public int m_Scourge;//Default = 0
        /// <summary>
        /// GetChoices turns m_Lore into an amount through the game stage. It does not read m_Gold
        /// or m_XP.
        /// </summary>
        public GameStage.LoreTier m_Lore;
        public GameStage.GenericRewardTier m_Gold;
        public GameStage.GenericRewardTier m_XP;
        public FTK_itembase.ID[] m_Items;

        public FTK_chooseReward.ChooseStatType[] m_StatChoice;
        /// <summary>
        /// Runs parallel to m_StatChoice: entry i is the amount for stat i. If the two arrays
        /// differ in length, no stat choice is produced.
        /// </summary>
        public float[] m_StatChoiceValue;


        public FTK_chooseReward()
            : base()
        {
        }

        /// <summary>
        /// Builds choices in the order chaos, life, scourge, lore, items, stats. Example: m_Chaos =
        /// 2, m_Life = 0, m_Scourge = -1, lore amount 0, two items, and stats [Armor, Luck] with
        /// values [1, 0.5]. The result is Chaos 2, Scourge -1, two Item entries of 1, ModArmor 1
        /// and ModLuck 0.5, seven choices in all.
        /// </summary>
        public List<MultiChoose> GetChoices()
        {
            List<MultiChoose> choices = new List<MultiChoose>();

            if (m_Chaos != 0)
            {
                choices.Add(new MultiChoose(ChooseType.Chaos, m_Chaos, FTK_itembase.ID.None));
            }
            if (m_Life != 0)
            {
                choices.Add(new MultiChoose(ChooseType.Life, m_Life, FTK_itembase.ID.None));
            }
            if (m_Scourge != 0)
            {
                choices.Add(new MultiChoose(ChooseType.Scourge, m_Scourge, FTK_itembase.ID.None));
            }
            // Unlike the three counts above, lore is added only when the looked-up amount is
            // positive.
            int lore = GameDefinition.Instance.GetGameStage().GetLoreAmount(m_Lore, FTK_progressionTier.ID.None);
            if (lore > 0)
            {
                choices.Add(new MultiChoose(ChooseType.Lore, lore, FTK_itembase.ID.None));
            }

            // Each listed item becomes its own choice with amount 1, so a duplicated ID yields two
            // separate choices.
            foreach (var item in m_Items)
            {
                choices.Add(new MultiChoose(ChooseType.Item, 1, item));
            }

            if (m_StatChoice.Length > 0)
            {
                // A length mismatch logs an error and skips every stat choice. Choices already
                // added above are still returned.
                if (m_StatChoice.Length != m_StatChoiceValue.Length)
                {
                    Debug.LogError("Bad stat choice values, check parameters!");
                }
                else
                {
                    for (int i = 0; i < m_StatChoice.Length; i++)
                    {
                        // A value outside the enum's members matches no case and adds nothing.
                        switch (m_StatChoice[i])
                        {
                            case ChooseStatType.Armor:
                                choices.Add(new MultiChoose(ChooseType.ModArmor, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Resist:
                                choices.Add(new MultiChoose(ChooseType.ModResist, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Evade:
                                choices.Add(new MultiChoose(ChooseType.ModEvade, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.MaxHealth:
                                choices.Add(new MultiChoose(ChooseType.ModMaxHealth, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.MaxFocus:
                                choices.Add(new MultiChoose(ChooseType.ModMaxFocus, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Toughness:
                                choices.Add(new MultiChoose(ChooseType.ModToughness, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Fortitude:
                                choices.Add(new MultiChoose(ChooseType.ModFortitude, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Talent:
                                choices.Add(new MultiChoose(ChooseType.ModTalent, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Awareness:
                                choices.Add(new MultiChoose(ChooseType.ModAwareness, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Vitality:
                                choices.Add(new MultiChoose(ChooseType.ModVitality, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Quickness:
                                choices.Add(new MultiChoose(ChooseType.ModQuickness, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                            case ChooseStatType.Luck:
                                choices.Add(new MultiChoose(ChooseType.ModLuck, m_StatChoiceValue[i], FTK_itembase.ID.None));
                                break;
                        }
                    }
                }
            }


            return choices;
        }

        /// <summary>
        /// The parse ignores case. A null or unmatched name logs a warning and falls back to
        /// ID.None, so callers get -1 instead of an exception.
        /// </summary>
        public static FTK_chooseReward.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_chooseReward.ID)System.Enum.Parse(typeof(FTK_chooseReward.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_chooseReward" );
                return FTK_chooseReward.ID.None;
            }
        }
    }
}
