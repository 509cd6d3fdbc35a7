using UnityEngine;

public class MiniHexDungeon : MonoBehaviour
{
    public enum DungeonType
    {
    }
}
