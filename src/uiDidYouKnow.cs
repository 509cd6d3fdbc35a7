/*
 * Only holds a canvas group reference for other code to drive.
 */
using UnityEngine;

public class uiDidYouKnow : MonoBehaviour
{
    public CanvasGroup m_CanvasGroup;
}
