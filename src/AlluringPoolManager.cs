using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// Instance of manager used to update the MiniHexAlluringPool in the correct order
/// </summary>
public class AlluringPoolManager : GameLogicManagerBase
{
	public List<MiniHexInfo> m_OrderedPools;

	/// <summary>
	/// Initializes a new instance of the AlluringPoolManager class.
	/// Manager is responsible for saving an ordered list of hex info objects (that may be from multiple instances through multiplayer).
	/// Awareness of each other is required to prevent teleport execution infinitely if both are in the opposing vicinity.
	/// Proper simulation is prevented if each pool if not updated iteratively.
	/// </summary>
	public AlluringPoolManager()
	{
	}

	/// <summary>
	/// Initialize the specified _isLoadGame.
	/// </summary>
	/// <param name="_isLoadGame">If set to <c>true</c> load game.</param>
	public override void Initialize( bool _isLoadGame )
    {
        m_OrderedPools = new List<MiniHexInfo>();
        List<MiniHexInfo> pools = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.AlluringPool);
        List<MiniHexInfo> remaining = new List<MiniHexInfo>(pools);
        // Ends when every pool is placed; each step removes one pool from remaining. The cast in
        // GetClosestPoolFromRemaining assumes every entry is a MiniHexAlluringPool.
        while( m_OrderedPools.Count != pools.Count )
        {
            MiniHexInfo next = GetClosestPoolFromRemaining(remaining);
            m_OrderedPools.Add(next);
        }
    }

    /// <summary>
    /// Updates the turn.
    /// </summary>
    /// <param name="_isNewRound">If set to <c>true</c> new round.</param>
	public override void UpdateTurn( bool _isNewRound )
    {
        // Pools are updated nearest-first from the start POI, so every client runs them in the
        // same order.
        foreach( MiniHexInfo _miniHexInfo in m_OrderedPools )
        {
            _miniHexInfo.UpdateTurn( _isNewRound );
        }
    }

    /// <summary>
    /// Gets the closest pool from remaining that exists in the same space.
    /// </summary>
    /// <returns>The closest pool from remaining.</returns>
    /// <param name="_remaining">Remaining.</param>
    private MiniHexAlluringPool GetClosestPoolFromRemaining( List<MiniHexInfo> _remaining )
    {
        float closestDist = float.PositiveInfinity;
        MiniHexAlluringPool closestPool = null;
        // The foreach casts each element, so a non-pool entry throws InvalidCastException.
        foreach( MiniHexAlluringPool pool in _remaining )
        {
            float dist = Vector3.Distance(FTKHub.Instance.m_StartPOI.transform.position, pool.transform.position);
            // Strict less-than means the first pool in list order wins a tie.
            if( dist < closestDist ){
                closestDist = dist; 
                closestPool = pool;
            }
        }
        _remaining.Remove(closestPool);
        return closestPool;
    }
}
