/*
 * Maps a joystick name to a controller family by matching lowercase substrings. Xbox is checked
 * before PlayStation, and any other name falls back to Generic.
 */
using UnityEngine;

public class uiButtonPromptTag : MonoBehaviour
{
    public enum ControllerModel
    {
        Generic,
        Xbox,
        PlayStation,
    }

    public static ControllerModel NameToModel(string _joystickName)
    {
        string name = _joystickName.ToLowerInvariant();
        if (name.Contains("xbox"))
        {
            return ControllerModel.Xbox;
        }
        // For example, "Sony Wireless Controller" lowercased contains "sony", so it maps to
        // PlayStation.
        if (name.Contains("playstation") || name.Contains("dualshock") || name.Contains("sony"))
        {
            return ControllerModel.PlayStation;
        }
        return ControllerModel.Generic;
    }
}
