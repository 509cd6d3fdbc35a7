using System;
using GridEditor;

/// <summary>
/// A small encounter on the board, described by its design table entry.
/// </summary>
public class MiniEncounter : MiniHexInfo
{
    public FTK_miniEncounter GetDBEntry()
    {
        throw new NotImplementedException();
    }
}
