using UnityEngine;

/// <summary>
/// Zooms a menu in from the board; the menu hears when the zoom has finished.
/// </summary>
public class uiWorldSpaceZoom : MonoBehaviour
{
    public interface IWorldSpaceZoom
    {
        void ZoomInFinished();
    }
}
