// Stands in for Rewired's Player: there is no input device here, so no button is ever down; turning a
// category of input maps on or off is logged.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        public class ControllerHelper
        {
            public class MapHelper
            {
                public void SetMapsEnabled(bool _state, string _categoryName)
                {
                    // Only logs; no map state changes, where Rewired would turn that category's
                    // maps on or off for this player's controllers.
                    Debug.Log("Rewired: maps " + _categoryName + (_state ? " enabled" : " disabled"));
                }
            }

            readonly List<Joystick> m_Joysticks = new List<Joystick>();
            public readonly MapHelper maps = new MapHelper();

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
