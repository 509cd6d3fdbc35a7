using UnityEngine;

/// <summary>
/// The haunting of the board: whether the bandit king is about.
/// </summary>
public class HauntManager : MonoBehaviour
{
    public static bool gBanditKingActive;

    public static bool IsBanditKingActive()
    {
        return gBanditKingActive;
    }
}
