using UnityEngine;

public class uiPlayerInventory : MonoBehaviour
{
    public void ShowCharacterInventory(CharacterOverworld _cow, bool _instant)
    {
    }

    public void CloseInventory()
    {
        gameObject.SetActive(false);
    }
}
