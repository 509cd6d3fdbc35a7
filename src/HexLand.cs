using UnityEngine;

public class HexLand : MonoBehaviour
{
    public enum Type
    {
        Sea,
    }
}
