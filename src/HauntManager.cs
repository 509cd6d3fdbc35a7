using UnityEngine;

public class HauntManager : MonoBehaviour
{
    public static bool gBanditKingActive;

    public static bool IsBanditKingActive()
    {
        return gBanditKingActive;
    }
}
