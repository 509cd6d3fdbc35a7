/*
 * A popup menu button that keeps a base label and shows it with an optional suffix and icon. A
 * disabled state is marked by turning off interactability and by colour and italic text.
 */
using UnityEngine;
using UnityEngine.UI;


public class uiPopupMenuButton : uiFTKButton
{
    public Text m_Text;
    public RawImage m_RawImage;
    public string m_DisplayString;
    public Color m_EnableColor = Color.white;
    public Color m_DisableColor = Color.white;
    public void SetString(string _s)
    {
        m_DisplayString = _s;
    }
    /// <summary>
    /// Activates the button. A null or empty suffix leaves the base label alone, and a null texture
    /// hides the icon image.
    /// </summary>
    public void Show(bool _interactable, string _s = null, Texture _t = null)
    {
        gameObject.SetActive(true);
        SetEnable(_interactable);
        if (string.IsNullOrEmpty(_s))
        {
            m_Text.text = m_DisplayString;
        }
        else
        {
            m_Text.text = m_DisplayString + _s;
        }
        if (_t != null)
        {
            m_RawImage.gameObject.SetActive(true);
            m_RawImage.texture = _t;
        }
        else
        {
            m_RawImage.gameObject.SetActive(false);
        }
    }
    public void SetEnable(bool _en)
    {
        m_UnitySelectable.interactable = _en;
        if (_en)
        {
            m_Text.color = m_EnableColor;
            m_Text.fontStyle = FontStyle.Normal;
        }
        else
        {
            m_Text.color = m_DisableColor;
            m_Text.fontStyle = FontStyle.Italic;
        }
    }
}
