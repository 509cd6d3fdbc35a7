// Stands in for Rewired's Joystick: a joystick the scene lists; with no device attached, its buttons are never down.
namespace Rewired
{
    public class Joystick
    {
        public int id;
        public string name;

        public Joystick(int _id, string _name)
        {
            id = _id;
            name = _name;
        }

        public bool GetAnyButton()
        {
            return false;
        }

        public bool GetAnyButtonUp()
        {
            return false;
        }

        public void SetVibration(float _level, float _duration)
        {
        }
    }
}
