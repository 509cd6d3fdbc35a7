// Stands in for Rewired's ReInput: the players the scene's input set-up defines (added by the host) and the joysticks attached (none unless added).
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public class PlayerHelper
        {
            readonly Player m_System = new Player();
            public readonly List<Player> Players = new List<Player>();

            public Player GetSystemPlayer()
            {
                return m_System;
            }

            public IList<Player> AllPlayers
            {
                get
                {
                    List<Player> all = new List<Player>(Players);
                    all.Insert(0, m_System);
                    return all;
                }
            }
        }

        public class ControllerHelper
        {
            public readonly List<Joystick> Joysticks = new List<Joystick>();
        }

        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
    }
}
