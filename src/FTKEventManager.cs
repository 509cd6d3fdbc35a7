using System.Collections.Generic;

/// <summary>
/// Named events a script raises; each name is registered when the manager is made.
/// </summary>
public class FTKEventManager
{
    public delegate void DCallEventsByName(string _name, object _arg);

    Dictionary<string, System.Action<object>> m_Events = new Dictionary<string, System.Action<object>>();

    public FTKEventManager(List<string> _names, ref DCallEventsByName _callEventsByName)
    {
        foreach (string name in _names)
        {
            m_Events[name] = null;
        }
        _callEventsByName = CallEventsByName;
    }

    void CallEventsByName(string _name, object _arg)
    {
        System.Action<object> listeners = m_Events[_name];
        if (listeners != null)
        {
            listeners(_arg);
        }
    }
}
