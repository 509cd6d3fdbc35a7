/*
 * Tracks how many poison hexes are on the board and ages them once per new round. A poison whose
 * lifetime runs out is taken off the count and told on every client to decay slowly.
 */
using System.Collections.Generic;
using GridEditor;

/// <summary>
/// Keeps the board's poison hexes: counts them and ages them each round, decaying those whose lifetime is spent.
/// </summary>
public class HazardHexManager : GameLogicManagerBase
{
    [FTKSerialize]
    public int m_CurrentPoisonCount;

    public override void Initialize(bool _isLoadGame)
    {
        // A loaded game keeps the count it already holds rather than recounting.
        if (!_isLoadGame)
        {
            m_CurrentPoisonCount = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Poison).Count;
        }
    }

    public override void UpdateTurn(bool _isNewRound)
    {
        if (!_isNewRound)
        {
            return;
        }
        // Loops over a copy, so the loop still works if decaying poisons leave the live list.
        foreach (MiniHexPoison poison in new List<MiniHexInfo>(GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Poison)))
        {
            // Poisons already decaying are skipped so they are not taken off the count twice.
            if (poison.m_Decaying)
            {
                continue;
            }
            poison.UpdateRound();
            if (poison.m_LifeTime <= 0)
            {
                m_CurrentPoisonCount--;
                poison.RPCAllSelf("DecayHexRPC", FTK_hexDecayTime.ID.Slow);
            }
        }
    }
}
