// Stands in for the game web API's cloud state record: one menu switch the server hands out.
using System;

[Serializable]
public class ApiCloudState
{
    public string Category;
    public string StateId;
    public int State;
}
