using System;
using System.Collections.Generic;

/// <summary>
/// A pool on the board that lures a character to travel to another pool.
/// </summary>
public class MiniHexAlluringPool : MiniHexInfo
{
    public List<MiniHexAlluringPool> GetAlluringPoolOptions()
    {
        throw new NotImplementedException();
    }

    public void GoToThisPool(CharacterOverworld _cow)
    {
    }
}
