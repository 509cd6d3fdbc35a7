using UnityEngine;

public class SanctumManager : MonoBehaviour
{
    public void BreakSanctum(GridEditor.FTK_sanctumStats.ID _sanctumID, bool _broadcast, bool _silent)
    {
    }
}
