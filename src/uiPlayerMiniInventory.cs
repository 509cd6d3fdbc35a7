using UnityEngine;

public class uiPlayerMiniInventory : MonoBehaviour
{
    public void CloseMiniInventory()
    {
        gameObject.SetActive(false);
    }
}
