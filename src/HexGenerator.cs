/*
 * Builds the board's border hexes under one root object and records each hex's HexInfo in
 * GameFlowMC's list.
 */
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
                // The found instance is cached, and while none exists the search runs again on
                // each access and null is returned.
                gInstance = FindObjectOfType<HexGenerator>();
            }
            return gInstance;
        }
    }

    /// <summary>
    /// The border hexes around the board, at the places and turns the master computed.
    /// </summary>
    public void SpawnAllBorderHex(Vector3[] _positions, float[] _rotations)
    {
        // Clearing first leaves the list with only this call's hexes, though Border objects from
        // earlier calls stay in the scene.
        GameFlowMC.Instance.m_BorderHexInfos.Clear();
        Transform root = new GameObject("Border").transform;
        root.SetParent(GameStart.Instance.m_Board, false);
        for (int i = 0; i < _positions.Length; ++i)
        {
            GameObject go = new GameObject("BorderHex" + i);
            go.transform.SetParent(root, false);
            // The world position is set after parenting, and _rotations must be at least as long
            // as _positions.
            go.transform.position = _positions[i];
            go.transform.rotation = Quaternion.Euler(0.0f, _rotations[i], 0.0f);
            GameFlowMC.Instance.m_BorderHexInfos.Add(go.AddComponent<HexInfo>());
        }
    }
}
