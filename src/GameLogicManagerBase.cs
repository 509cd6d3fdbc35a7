/// <summary>
/// A manager GameLogic holds and runs: set up at the start of a game and updated at the start of each round.
/// </summary>
public class GameLogicManagerBase : FTKNetworkMC
{
    public virtual void Initialize(bool _isLoadGame)
    {
    }

    public virtual void UpdateTurn(bool _isNewRound)
    {
    }
}
