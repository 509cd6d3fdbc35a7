public class GameStage
{
    public enum LoreTier
    {
    }

    public enum GenericRewardTier
    {
        Mid,
        High,
    }
}
