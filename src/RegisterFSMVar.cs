/// <summary>
/// Pairs a variable name with a Unity object, serialized as data.
/// </summary>
[System.Serializable]
public class RegisterFSMVar
{
    public string m_VariableName;
    public UnityEngine.Object m_Object;
}
