/*
 * Checks that a reward entry's choices come out in a fixed order with their values and items.
 * Choices turns each choice into a (type, value, item) tuple, so a whole list compares in one
 * Assert.Equal.
 */
using System.Linq;
using GridEditor;
using Xunit;

public class RewardChoicesTests
{
    public RewardChoicesTests()
    {
        Scene.Title();
    }

    [Fact]
    public void ChoicesOfAnEntryComeInTheCodesOrder()
    {
        // The Lore value is read from the game stage's low tier and asserted positive, so the
        // match below cannot pass with a zero.
        float lore = GameDefinition.Instance.GetGameStage().GetLoreAmount(GameStage.LoreTier.Low, FTK_progressionTier.ID.None);
        Assert.True(lore > 0);
        Assert.Equal(new[]
        {
            (ChooseType.Chaos, 1f, FTK_itembase.ID.None),
            (ChooseType.Lore, lore, FTK_itembase.ID.None),
            (ChooseType.ModToughness, 0.05f, FTK_itembase.ID.None),
            (ChooseType.ModFortitude, 0.05f, FTK_itembase.ID.None),
        }, Choices(FTK_chooseReward.ID.CultDevice1));
        Assert.Equal(new[]
        {
            (ChooseType.Life, 1f, FTK_itembase.ID.None),
            (ChooseType.Item, 1f, FTK_itembase.ID.conPrismaticFish),
            (ChooseType.ModMaxHealth, 5f, FTK_itembase.ID.None),
        }, Choices(FTK_chooseReward.ID.FishMarket));
        Assert.Equal(new[]
        {
            (ChooseType.Chaos, 2f, FTK_itembase.ID.None),
            (ChooseType.Scourge, 1f, FTK_itembase.ID.None),
        }, Choices(FTK_chooseReward.ID.ChaosGenerator1));
    }

    private static (ChooseType, float, FTK_itembase.ID)[] Choices(FTK_chooseReward.ID _id)
    {
        return FTK_chooseRewardDB.Get(_id).GetChoices().Select(_c => (_c.m_Choose, _c.m_Value, _c.m_Item)).ToArray();
    }
}
