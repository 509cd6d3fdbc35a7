// Stands in for the Colorful image effects' Grayscale camera effect: nothing renders here, so it is a component that is only switched on and off.
using UnityEngine;

namespace Colorful
{
    public class Grayscale : MonoBehaviour
    {
    }
}
