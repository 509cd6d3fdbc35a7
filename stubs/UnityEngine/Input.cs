// Stand-in for Unity's Input: there is no keyboard or mouse here, so nothing is pressed and the axes rest at 0.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxis(string _axis)
        {
            return 0.0f;
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int _button)
        {
            return false;
        }
    }
}
