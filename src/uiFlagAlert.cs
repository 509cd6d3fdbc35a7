/*
 * Sets the alert's text and then turns its object on to show it.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiFlagAlert : MonoBehaviour
{
    public Text m_Text;

    public void DisplayFlagAlert(string _text)
    {
        m_Text.text = _text;
        gameObject.SetActive(true);
    }
}
