/*
 * Checks how the world scene builds the story quest tree under KingdomQuest(Clone) and how it
 * answers queries. Each test loads the world first. Find looks a quest up by its path under that
 * root, and an empty path gives the root itself. The tree's sub-quest dictionaries are compared
 * with the game logic's quest table and its dungeon points of interest.
 */
using System.Collections.Generic;
using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class QuestsTests
{
    static StoryQuest Find(string _path)
    {
        return Shell.Find("KingdomQuest(Clone)" + _path).GetComponent<StoryQuest>();
    }

    [Fact]
    public void BuildCollectsTheSubQuestsFromTheChildrenInOrder()
    {
        Scene.World();
        StoryQuest main = Find("");
        // Sub-quests are keyed by child name in child order. The root is the last quest of its
        // stage and its forest child is not. The root's table entry has master ID 0 and lists the
        // children's IDs as its sub-quests.
        Assert.Equal(new[] { "visitForest", "mainDungeons" }, main.m_SubQuests.Keys);
        Assert.Same(Find("/visitForest"), main.m_SubQuests["visitForest"]);
        Assert.Same(GameDefinition.Instance.GetGameStage(), main.m_SubQuests["visitForest"].m_Stage);
        Assert.True(main.IsLastQuestOfStage);
        Assert.False(main.m_SubQuests["visitForest"].IsLastQuestOfStage);
        Quest quest = GameLogic.Instance.m_QuestTable[main.GetQuestObject().m_QuestID];
        Assert.Same(main, quest.GetStoryQuest());
        Assert.Equal(0, quest.m_MasterQuestID);
        Assert.Equal(quest.m_SubQuestIDs, main.m_SubQuests.Values.Select(q => q.m_Quest.m_QuestID));
    }

    [Fact]
    public void MapInfoClonesTheDungeonSubQuestForEachMainQuestDungeon()
    {
        Scene.World();
        StoryQuest dungeons = Find("/mainDungeons");
        // The dungeon sub-quest is cloned once per main dungeon, and the clone gets a '_1' suffix,
        // the same parent and mainDungeons as its master. Three dungeon points of interest exist
        // in all.
        Assert.Equal(new[] { "mainDungeon", "mainDungeon_1" }, dungeons.m_SubQuests.Keys);
        Assert.Equal(new[] { FTK_dungeonEncounter.ID.Cave, FTK_dungeonEncounter.ID.SeaCave }, dungeons.m_SubQuests.Values.Select(q => q.m_DungeonID));
        Assert.Same(dungeons.transform, Find("/mainDungeons/mainDungeon_1").transform.parent);
        Assert.All(dungeons.m_SubQuests.Values, q => Assert.Equal(dungeons.m_Quest.m_QuestID, q.m_Quest.m_MasterQuestID));
        Assert.Equal(3, GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Dungeon).Count);
    }

    [Fact]
    public void QueriesAnswerFromTheQuestItsMasterAndItsEvents()
    {
        Scene.World();
        // Shell queries write their answers to the log, so messages are captured and the handler
        // is removed in finally.
        List<string> log = new List<string>();
        Application.LogCallback onLog = (_text, _stack, _type) => log.Add(_text);
        Application.logMessageReceived += onLog;
        try
        {
            Shell shell = new Shell();
            shell.Execute("KingdomQuest(Clone)/mainDungeons/mainDungeon_1 IsOptionalInHierarchy");
            shell.Execute("KingdomQuest(Clone)/visitForest IsOptionalInHierarchy");
            shell.Execute("KingdomQuest(Clone)/mainDungeons HasPostRewardEvents");
            shell.Execute("KingdomQuest(Clone) HasPostRewardEvents");
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
        Assert.Equal(new[] { "IsOptionalInHierarchy: True", "IsOptionalInHierarchy: False", "HasPostRewardEvents: True", "HasPostRewardEvents: False" }, log);
        // The clone itself is not optional, although the hierarchy query above answered True for
        // it.
        Assert.False(Find("/mainDungeons/mainDungeon_1").IsOptional());
    }

    [Fact]
    public void DestinationPansToTheHexOrToTheRealmCentreWhenHidden()
    {
        Scene.World();
        StoryQuest dungeon = Find("/mainDungeons/mainDungeon_1");
        HexLand dungeonHex = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Dungeon).Cast<MiniHexDungeon>().First(d => d.m_ID == dungeon.m_DungeonID).m_HexLand;
        // A shown destination pans to its own hex. A forest hex with no point of interest counts
        // as hidden and pans to the realm's average centre, which is not the hex's position.
        QuestDestInfo info = new QuestDestInfo(dungeon.m_Quest, dungeonHex.GetHexLandID());
        Assert.Equal(dungeonHex.transform.position, info.m_CameraPanPos);
        Assert.False(info.m_Hidden);
        Assert.True(info.m_CameraPan);

        HexLand forestHex = GameStart.Instance.m_Board.GetComponentsInChildren<HexLand>().First(h => h.GetRealm() == FTK_realm.ID.Forest && h.m_POI == null);
        info = new QuestDestInfo(Find("/visitForest").m_Quest, forestHex.GetHexLandID());
        Assert.True(info.m_Hidden);
        Assert.Equal(GameLogic.Instance.m_RealmAverageCenters[FTK_realm.ID.Forest], info.m_CameraPanPos);
        Assert.NotEqual(forestHex.transform.position, info.m_CameraPanPos);
    }
}
