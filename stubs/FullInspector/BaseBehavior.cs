// Stands in for Full Inspector's BaseBehavior: a MonoBehaviour whose fields the inspector library serializes.
using UnityEngine;

namespace FullInspector
{
    public class BaseBehavior : MonoBehaviour
    {
    }
}
