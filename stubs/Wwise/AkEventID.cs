// Stands in for the Wwise integration's AkEventID: a serialized sound event id.
using System;

[Serializable]
public class AkEventID
{
    public int m_EventID;
}
