using System;
using GridEditor;

/// <summary>
/// One stage of a game definition: its progression tier and the lore its rewards give by tier.
/// </summary>
[Serializable]
public class GameStage
{
    public enum LoreTier
    {
        None,
        Low,
        Mid,
        High,
    }

    public enum GenericRewardTier
    {
        Mid,
        High,
    }

    public FTK_progressionTier.ID m_ProgressionTier = FTK_progressionTier.ID.None;

    /// <summary>
    /// The lore amount of each LoreTier, in the enum's order.
    /// </summary>
    public int[] m_LoreAmounts = new int[0];

    /// <summary>
    /// The lore of the tier at this stage, or at the definition's stage of the given progression tier.
    /// </summary>
    public int GetLoreAmount(LoreTier _tier, FTK_progressionTier.ID _progressionTier)
    {
        GameStage stage = this;
        if (_progressionTier != FTK_progressionTier.ID.None)
        {
            stage = Array.Find(GameDefinition.Instance.m_StagesArray, _s => _s.m_ProgressionTier == _progressionTier) ?? this;
        }
        return (int)_tier < stage.m_LoreAmounts.Length ? stage.m_LoreAmounts[(int)_tier] : 0;
    }

    /// <summary>
    /// The XP of each GenericRewardTier, in the enum's order.
    /// </summary>
    public int[] m_XpRewards = { 20, 40 };

    public int GetXpReward(GenericRewardTier _tier)
    {
        return m_XpRewards[(int)_tier];
    }

    public FTK_progressionTier.ID GetCurrentProgressionTier()
    {
        return m_ProgressionTier;
    }

    [NonSerialized]
    public bool m_ProgressUnlocked;

    public void UnlockProgress()
    {
        m_ProgressUnlocked = true;
    }
}
