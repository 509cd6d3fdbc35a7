/*
 * Only supplies the Mode passed to the item card's Show and Close calls.
 */
using UnityEngine;

public class uiItemDetail : MonoBehaviour
{
    public enum Mode
    {
        ItemDisplay,
        Shop,
    }
}
