using UnityEngine;

public class CharacterEventListener : MonoBehaviour
{
}
