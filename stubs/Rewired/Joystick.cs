// Stands in for Rewired's Joystick: no device is attached here; a host or test taps its buttons.
using UnityEngine;

namespace Rewired
{
    public class Joystick
    {
        public int id;
        public string name;
        int m_TapFrame = -1;

        public Joystick(int _id, string _name)
        {
            id = _id;
            name = _name;
        }

        public void Tap()
        {
            m_TapFrame = Time.frameCount + 1;
        }

        public bool GetAnyButton()
        {
            return m_TapFrame == Time.frameCount;
        }

        public bool GetAnyButtonUp()
        {
            return m_TapFrame == Time.frameCount;
        }
    }
}
