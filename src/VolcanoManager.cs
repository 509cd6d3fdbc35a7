using System.Collections.Generic;

/// <summary>
/// Holds the volcanoes' eruption interval and runs each volcano's round.
/// </summary>
public class VolcanoManager : GameLogicManagerBase
{
    public int m_EruptionMin = 3;

    public int m_EruptionMax = 6;

    public override void UpdateTurn(bool _isNewRound)
    {
        foreach (MiniHexInfo volcano in new List<MiniHexInfo>(GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Volcano)))
        {
            volcano.UpdateTurn(_isNewRound);
        }
    }
}
