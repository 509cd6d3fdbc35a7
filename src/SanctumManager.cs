using UnityEngine;

public class SanctumManager : MonoBehaviour
{
    public void BreakSanctum(GridEditor.FTK_sanctumStats.ID _sanctumID, bool _broadcast, bool _silent)
    {
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Sanctum))
        {
            MiniHexSanctum sanctum = (MiniHexSanctum)poi;
            if (sanctum.m_ID == _sanctumID && !sanctum.m_SanctumBroken)
            {
                sanctum.DoBreakSanctum();
            }
        }
    }

    public void ClaimSanctum(GridEditor.FTK_sanctumStats.ID _sanctumID, FTKPlayerID _player, bool _broadcast)
    {
    }

    public void SanctumVisualOn(GridEditor.FTK_sanctumStats.ID _sanctumID, Renderer _renderer, Light _light)
    {
        _light.enabled = true;
    }

    public void SanctumVisualOff(GridEditor.FTK_sanctumStats.ID _sanctumID, Renderer _renderer, Light _light)
    {
        _light.enabled = false;
    }
}
