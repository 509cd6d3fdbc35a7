// Stands in for Rewired's Player: no input device here; buttons are down only in the frame after a host or test taps them.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        public class ControllerHelper
        {
            readonly List<Joystick> m_Joysticks = new List<Joystick>();

            public IList<Joystick> Joysticks
            {
                get { return m_Joysticks.AsReadOnly(); }
            }

            public int joystickCount
            {
                get { return m_Joysticks.Count; }
            }

            public void AddController(Joystick _joystick, bool _removeFromOtherPlayers)
            {
                if (_removeFromOtherPlayers)
                {
                    foreach (Player p in ReInput.players.AllPlayers)
                    {
                        p.controllers.m_Joysticks.Remove(_joystick);
                    }
                }
                if (!m_Joysticks.Contains(_joystick))
                {
                    m_Joysticks.Add(_joystick);
                }
            }
        }

        public readonly ControllerHelper controllers = new ControllerHelper();
        readonly HashSet<string> m_Tapped = new HashSet<string>();
        int m_TapFrame = -1;

        public void Tap(string _action)
        {
            if (m_TapFrame != Time.frameCount + 1)
            {
                m_Tapped.Clear();
                m_TapFrame = Time.frameCount + 1;
            }
            m_Tapped.Add(_action);
        }

        public bool GetButtonDown(string _action)
        {
            return m_TapFrame == Time.frameCount && m_Tapped.Contains(_action);
        }

        public bool GetAnyButtonUp()
        {
            return m_TapFrame == Time.frameCount;
        }
    }
}
