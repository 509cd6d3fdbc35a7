/*
 * Takes pointer clicks and does nothing, so they go no further up the hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class uiPopupMenuBackground : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        
    }
}
