using UnityEngine;

public class TownManager : MonoBehaviour
{
    public enum ShopType
    {
        All,
    }
}
