using UnityEngine;

public class HexGenerator : MonoBehaviour
{
    static HexGenerator gInstance;
    public static HexGenerator Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<HexGenerator>();
            }
            return gInstance;
        }
    }

    public void SpawnAllBorderHex(Vector3[] _positions, float[] _rotations)
    {
    }
}
