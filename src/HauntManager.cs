using UnityEngine;

public class HauntManager : MonoBehaviour
{
    public static bool IsBanditKingActive()
    {
        throw new System.NotImplementedException();
    }
}
