/*
 * Holds one selectable reward option as a choose type, an amount and an optional item id, and
 * turns it into display text or a choice result. OnChoose packs the three fields, in the order
 * type, value, item, into an object array handed to the reward menu's continue FSM. GetDisplay
 * picks a localized format string by choose type, and shows several stat values as whole
 * percentages.
 */
using UnityEngine;
using GridEditor;

public class MultiChoose
{
    public ChooseType m_Choose;
    public float m_Value;

    public FTK_itembase.ID m_Item;

    /// <summary>
    /// The item defaults to None; only the Item, EquipItemCombat and LaunchBoatItem cases of
    /// GetDisplay read it.
    /// </summary>
    public MultiChoose(ChooseType _t, float _v, FTK_itembase.ID _i = FTK_itembase.ID.None)
    {
        m_Choose = _t;
        m_Value = _v;
        m_Item = _i;
    }

    /// <summary>
    /// The passed character is not read. The array order Choose, Value, Item matches the array
    /// built for a single choice in uiEncounterMenu.UseChooseRewardMenu, so both paths hand over
    /// the same shape.
    /// </summary>
    public void OnChoose(CharacterOverworld _cow)
    {
        object[] args = new object[] { m_Choose, m_Value, m_Item };
        FTKUI.Instance.m_ChooseRewardMenu.m_ContinueFSM.SetObject(args);
    }

    public string GetDisplay()
    {
        switch (m_Choose)
        {
            case ChooseType.Item:
                // Item rewards show the amount before the item's display name, e.g. m_Value 2
                // gives "+2 " followed by the name.
                return "+" + m_Value + " " + FTKHub.Instance.GetItemDisplayName(m_Item);
            case ChooseType.EquipItemCombat:
            case ChooseType.LaunchBoatItem:
                return FTKHub.Instance.GetItemDisplayName(m_Item);

            case ChooseType.Life:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardLife"), m_Value);
            case ChooseType.Chaos:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardChaos"), m_Value);
            case ChooseType.Scourge:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardScourge"), m_Value);
            case ChooseType.Lore:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardLore"), m_Value);

            case ChooseType.ModArmor:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardArmor"), m_Value);
            case ChooseType.ModResist:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardResistance"), m_Value);
            case ChooseType.ModEvade:
                // Evasion is stored as a fraction and shown as a rounded percentage, e.g. 0.15
                // becomes 15.
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardEvasion"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModMaxHealth:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardMaxHealth"), m_Value);
            case ChooseType.ModMaxFocus:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardMaxFocus"), m_Value);
            case ChooseType.ModToughness:
                // Toughness uses the strength string and Fortitude the intelligence string; like
                // evasion, these and the stat cases below are scaled by 100 and rounded.
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardStrength"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModFortitude:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardIntelligence"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModTalent:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardTalent"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModVitality:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardVitality"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModQuickness:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardSpeed"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModAwareness:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardAwareness"), FTKUtil.RoundToInt(m_Value * 100));
            case ChooseType.ModLuck:
                return string.Format(FTKHub.Localized<Google2u.TextMenu>("STR_rewardLuck"), FTKUtil.RoundToInt(m_Value * 100));

            // Any choose type not listed falls through to this fixed, unlocalized text.
            default:
                return "unknown choose type";
        }
    }
}
