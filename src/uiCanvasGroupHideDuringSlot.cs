using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A canvas group faded out while the slot roll plays; SetAlpha sets every such group.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class uiCanvasGroupHideDuringSlot : MonoBehaviour
{
    static List<uiCanvasGroupHideDuringSlot> gAll = new List<uiCanvasGroupHideDuringSlot>();

    void Awake()
    {
        gAll.Add(this);
    }

    void OnDestroy()
    {
        gAll.Remove(this);
    }

    public static void SetAlpha(float _alpha)
    {
        foreach (uiCanvasGroupHideDuringSlot group in gAll)
        {
            group.GetComponent<CanvasGroup>().alpha = _alpha;
        }
    }
}
