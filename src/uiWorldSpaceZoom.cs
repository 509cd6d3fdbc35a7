/*
 * Grows a menu from zero to full size while sliding it from a world object's position to a fixed
 * high or low spot over m_ZoomTime seconds. It then tells the IWorldSpaceZoom in its parents that
 * the zoom is done.
 */
using System.Collections;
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

    public enum VerticalPos
    {
        High,
        Low,
    }

    public float m_ZoomTime = 0.25f;
    public float m_HighY = 100f;
    public float m_LowY = -100f;

    public void StartZoom(GameObject _zoomFrom, VerticalPos _pos, bool _fromWorld = true)
    {
        // Stops any zoom still running so that two never drive the transform at once.
        StopAllCoroutines();
        StartCoroutine(Zoom(_zoomFrom, _pos, _fromWorld));
    }

    IEnumerator Zoom(GameObject _zoomFrom, VerticalPos _pos, bool _fromWorld)
    {
        Vector3 to = new Vector3(0f, _pos == VerticalPos.High ? m_HighY : m_LowY, 0f);
        // With no source object, or when not zooming from the world, the menu only grows in place
        // at its target.
        Vector3 from = _fromWorld && _zoomFrom != null ? _zoomFrom.transform.position : to;
        for (float t = 0f; t < m_ZoomTime; t += Time.deltaTime)
        {
            transform.localScale = Vector3.one * (t / m_ZoomTime);
            transform.localPosition = Vector3.Lerp(from, to, t / m_ZoomTime);
            yield return null;
        }
        // The loop exits before t reaches m_ZoomTime, so the final size and position are set here.
        // For example, with 0.25 s and 0.1 s frames the scale goes 0, 0.4, 0.8, then 1.
        transform.localScale = Vector3.one;
        transform.localPosition = to;
        GetComponentInParent<IWorldSpaceZoom>().ZoomInFinished();
    }
}
