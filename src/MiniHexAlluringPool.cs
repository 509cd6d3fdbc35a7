using System.Collections.Generic;

/// <summary>
/// A pool on the board that lures a character to travel to another pool.
/// </summary>
public class MiniHexAlluringPool : MiniHexInfo
{
    /// <summary>
    /// The other pools, in the order the pool manager updates them.
    /// </summary>
    public List<MiniHexAlluringPool> GetAlluringPoolOptions()
    {
        List<MiniHexAlluringPool> options = new List<MiniHexAlluringPool>();
        foreach (MiniHexAlluringPool pool in GameLogic.Instance.m_AlluringPoolManager.m_OrderedPools)
        {
            if (pool != this)
            {
                options.Add(pool);
            }
        }
        return options;
    }

    public void GoToThisPool(CharacterOverworld _cow)
    {
        _cow.SnapTo(m_HexLand, false, true);
    }
}
