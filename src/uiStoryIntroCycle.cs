/*
 * An empty component that declares no fields and no behaviour.
 */
using UnityEngine;

public class uiStoryIntroCycle : MonoBehaviour
{
}
