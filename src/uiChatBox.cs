/*
 * Publishes the last chat box to wake as Instance, so callers can ask whether its text input has
 * focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiChatBox : MonoBehaviour
{
    public static uiChatBox Instance { get; private set; }

    public InputField m_TextInput;

    void Awake()
    {
        Instance = this;
    }

    public bool IsTextInputInFocus()
    {
        return m_TextInput.isFocused;
    }
}
