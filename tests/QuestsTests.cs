using System.Linq;
using UnityEngine;
using Xunit;

public class QuestsTests
{
    [Fact]
    public void BuildCollectsTheSubQuestsFromTheChildrenInOrder()
    {
        Scene.Title();
        new Shell().Execute("uiStartGame ShowCreateCharacterMC");
        StoryQuest main = Shell.Find("KingdomQuest(Clone)").GetComponent<StoryQuest>();
        Assert.Same(main, GameDefinition.Instance.m_MainQuest);
        Assert.Equal(new[] { "visitForest", "mainDungeons" }, main.m_SubQuests.Keys);
        Assert.Empty(main.m_SubQuests["mainDungeons"].m_SubQuests);
        Assert.Same(GameDefinition.Instance.GetGameStage(), main.m_SubQuests["visitForest"].m_Stage);
        Assert.True(main.IsLastQuestOfStage);
    }
}
