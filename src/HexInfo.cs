using UnityEngine;

public class HexInfo : MonoBehaviour
{
}
