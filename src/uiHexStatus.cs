/*
 * Its one method, MouseOff, hides the panel by deactivating its object.
 */
using UnityEngine;

public class uiHexStatus : MonoBehaviour
{
    public void MouseOff()
    {
        gameObject.SetActive(false);
    }
}
