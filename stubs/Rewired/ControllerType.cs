// Stands in for Rewired's ControllerType: the kind of input device.
namespace Rewired
{
    public enum ControllerType
    {
        Mouse,
        Joystick
    }
}
