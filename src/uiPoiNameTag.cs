using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name shown over a point of interest on the board.
/// </summary>
public class uiPoiNameTag : MonoBehaviour
{
    public Text m_Name;
    public GameObject m_Highlight;

    public void Initialize(MiniHexInfo _poi)
    {
        m_Name.text = _poi.GetPOIDisplayValue();
    }

    public void HightlightNameTag()
    {
        m_Highlight.SetActive(true);
    }

    public void ResetHighlight()
    {
        m_Highlight.SetActive(false);
    }
}
