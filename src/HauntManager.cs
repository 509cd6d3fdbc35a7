using UnityEngine;

/// <summary>
/// The haunting of the board: whether the bandit king is about.
/// </summary>
public class HauntManager : MonoBehaviour
{
    [FTKSerialize]
    public bool m_BanditKingActive;

    public static bool IsBanditKingActive()
    {
        return GameLogic.Instance.m_HauntManager.m_BanditKingActive;
    }
}
