// Stands in for Rewired's Player: there is no input device here, so no button is ever down.
using System.Collections.Generic;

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

        public bool GetButtonDown(string _action)
        {
            return false;
        }

        public bool GetAnyButtonUp()
        {
            return false;
        }
    }
}
