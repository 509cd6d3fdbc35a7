using System;

/// <summary>
/// The input device a player slot was claimed with.
/// </summary>
[Serializable]
public class AssignDevice
{
    public enum Type
    {
        None,
        Mouse,
        Controller,
    }

    public Type m_Type;
    public int ControllerID;

    public AssignDevice(Type _type, int _controllerID = 0)
    {
        m_Type = _type;
        ControllerID = _controllerID;
    }
}
