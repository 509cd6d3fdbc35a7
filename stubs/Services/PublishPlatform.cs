// Stands in for the platform store/sign-in wrapper: sign-in finishes at once and no DLC is owned unless a test says so.
using System.Collections.Generic;
using GridEditor;

public class PublishPlatform
{
    public static PublishPlatform Instance { get; } = new PublishPlatform();

    private HashSet<string> m_OwnedDLC = new HashSet<string>();

    public bool IsAuthenticating
    {
        get { return false; }
    }

    public bool HasDLC(FTK_dlc _dlc)
    {
        return m_OwnedDLC.Contains(_dlc.m_ID);
    }

    public void SetOwnedForTest(FTK_dlc.ID _id, bool _owned)
    {
        if (_owned)
        {
            m_OwnedDLC.Add(_id.ToString());
        }
        else
        {
            m_OwnedDLC.Remove(_id.ToString());
        }
    }
}
