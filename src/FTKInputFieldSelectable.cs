/*
 * A selectable wrapping a Unity InputField, whose text property reads and writes the field's text
 * directly.
 */
using UnityEngine.UI;

public class FTKInputFieldSelectable : FTKSelectable
{
    public InputField m_InputField;
    public FTKSelectable m_TextButton;

    public string text
    {
        get { return m_InputField.text; }
        set { m_InputField.text = value; }
    }
}
