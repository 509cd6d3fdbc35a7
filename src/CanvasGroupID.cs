/// <summary>
/// Wraps a single string as an identifier value.
/// </summary>
public class CanvasGroupID
{
    public string m_ID;

    public CanvasGroupID(string _id)
    {
        m_ID = _id;
    }
}
