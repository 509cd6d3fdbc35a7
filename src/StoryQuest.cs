using UnityEngine;
using System;

using System.Collections.Generic;
using GridEditor;
using System.Linq;

public class StoryQuest : StoryEventBase
{
	/////////////////////////
	// EVENTS
	// These describe some specific behavior that should happen when the described event occurs
	public List<StoryEvent.Event> m_StartEvents = new List<StoryEvent.Event>();                // Events that occur whenever this quest begins
	[FTKMakerHideIfSubQuest]
	public List<StoryEvent.Event> m_PostStartEvents = new List<StoryEvent.Event>();       // Events the occur after the main quest CSV data

	public List<StoryEvent.Event> m_CompleteEvents = new List<StoryEvent.Event>();             // Events that occur whenever this quest completes
	public List<StoryEvent.Event> m_SubQuestCompleteEventsPool = new List<StoryEvent.Event>(); // EVents that can occur when  this quest completes
	public List<StoryEvent.Event> m_PostRewardEvents = new List<StoryEvent.Event>();       // Events that occur after the reward is given

	[FTKMakerHideIfSubQuest]
	public List<StoryEvent.Event> m_EngageEvents = new List<StoryEvent.Event>();               // Events that occur when the player engages an encounter for this quest

	public FTK_chooseReward.ID m_ChooseReward = FTK_chooseReward.ID.None;          // What kind of reward? If not none, we switch to reward scene

	public bool m_RemoveGivenItems = true;
	
	public StoryQuest() { }

	public bool m_DisplaySubQuests = true;
	public FTK_storyQuest.DestinationRealmType m_DestinationRealmType = FTK_storyQuest.DestinationRealmType.Specified;

	[System.NonSerialized]
	public GameStage m_Stage;
	[System.NonSerialized]
	public int m_Hash;
	[System.NonSerialized]
	public Dictionary<string, StoryQuest> m_SubQuests;
	[System.NonSerialized]
	public List<StoryEvent.Event> m_PreQuestEvents;
	[System.NonSerialized]
	public List<StoryEvent.Event> m_PostQuestEvents;

	// This is useful for making all the quests (regardless of hierarchy)...
	// we don't need to do a search for quests
	[System.NonSerialized]
	public Quest m_Quest;

	// The last quest should be invisible in the display until both:
	// a)  the prior quest is complete
	// AND
	// b)  all the child quests needed are complete
	bool m_IsLastQuestOfStage;

	/// <summary>
	/// Bounty and Delivery count as visit quests, so the inspector shows m_VisitType for them too.
	/// </summary>
	bool m_IsVisitQuest                => m_Type == Quest.Type.Visit || m_Type == Quest.Type.Bounty || m_Type == Quest.Type.Delivery;
	/// <summary>
	/// A Visit quest with visit type RealmMiniEncounter also shows the mini encounter fields.
	/// </summary>
	bool m_IsMiniEncounterQuest        => m_Type==Quest.Type.MiniEncounter || (m_Type == Quest.Type.Visit && m_VisitType == Quest.VisitType.RealmMiniEncounter);
	bool m_IsDungeonQuest              => m_Type == Quest.Type.Dungeon;
	bool m_IsBountyQuest               => m_Type == Quest.Type.Bounty;
	bool m_UseSpecifiedRealm           => m_DestinationRealmType== FTK_storyQuest.DestinationRealmType.Specified;

	[FullInspector.InspectorShowIf("m_UseSpecifiedRealm")]
	public FTK_realm.ID m_SpecifiedRealm;
	[FullInspector.InspectorShowIf("m_IsMiniEncounterQuest")]
	public FTK_miniEncounter.ID m_MiniEncounterID = FTK_miniEncounter.ID.None;

	public FTK_sanctumStats.ID m_SanctumID = FTK_sanctumStats.ID.None;

	[FullInspector.InspectorShowIf("m_IsMiniEncounterQuest")]
	public bool m_DestroyOnVisit = true; //Destroy mini encounter on visit.
	[FullInspector.InspectorShowIf("m_IsDungeonQuest")]
	public FTK_dungeonEncounter.ID m_DungeonID = FTK_dungeonEncounter.ID.None;
	public FTK_enemySet.ID m_EnemySet = FTK_enemySet.ID.None;

	public Quest.Type m_Type;

	[FullInspector.InspectorShowIf("m_IsVisitQuest")]
	public Quest.VisitType m_VisitType;

	public bool m_HiddenDestination;		//Bounty quest is initially hidden until player realm progress is 75~100.
	public bool m_RevealIfHidden = false;   //Bounty quest is initially hidden until player realm progress is 75~100.
	public bool m_OptionalQuest;			//Optional bounty quest is hidden.. Means it does not contribute to the realm fulfillment states.
	[FTKMakerHide]
	public bool m_DummyQuest;               //Dummy quest is a difficulty quest that is not visible on the quest list.

	public bool m_BecomeSideQuest;			//Side quest is a quest that has engage button, but does not contribute to the story
	// completion.

	public bool m_IsInvisibleQuest;			//Makes the quest itself invisible.  Different from bounty quest, but may do pretty similar.
	public bool m_NoCameraPan;				//Normally, quest tooltip should have a boundary within map bounds and inside the scroll
	//window.  However, some/a few of the quests might be outside the map of the realm
	//but is accessible/visible through the conditional connections.  In which case,
	//we will position the tooltip of those quests normally (center of the quest gameobject - some hardcoded offset).
	public bool m_NoQuestConfirmMsg;
	public bool m_SpawnNearPlayers;


	public Quest.DeliveryType m_DeliveryType;
	public FTK_itembase.ID m_DeliveryItem;
	public bool m_DeliverAmountHouseRule;
	public int m_DeliverAmount;

	//Used for delivery quests.
	public List<FTK_itembase.ID> m_RemoveOnComplete;			//When the quest is completed, specified items are removed from the player inventory.

public bool m_UseParentsCompleteEventsPool;
public GameStage.GenericRewardTier m_XpReward;                           // How much XP reward?
public GameStage.LoreTier          m_LoreReward;                          // How much Lore reward?
public bool                        m_IsRewardRandomItems;                   // If true, player gets a random item(s) from a GenericRewardList
public int                         m_RewardRandomItemsCount;                // Indicates how many items to randomly give to player.
public List<FTK_itembase.ID>       m_RewardItems;    // If not none, gives the player the referenced item.

//Member for main quest support
public StoryQuest	m_RelatedQuest;

	public string m_AchievementID;		//Don't know why plain string type.  All other members with FTK_ used with enums.  We don't have the API to get an enum from a quest db name or id,
	//so just leave a member like this.

	public string m_OnelinerOverride;

	public bool IsOptional()
	{
		return m_OptionalQuest;
	}

	public bool IsOptionalInHierarchy()
	{
		// if we are the child quest.... if our master is optional
		if(m_Quest.m_MasterQuestID != 0)
			return m_OptionalQuest || GameLogic.Instance.m_QuestTable[m_Quest.m_MasterQuestID].GetStoryQuest().IsOptional();

		return m_OptionalQuest;
	}

	public bool HasPostRewardEvents()
	{
		if(m_PostRewardEvents !=null && m_PostRewardEvents.Count > 0)
			return true;

		return false;
	}   

	public bool IsLastQuestOfStage
	{
		get { return m_IsLastQuestOfStage; }
	}

	public void Initialize(GameStage _stage, bool _isLast, List<StoryEvent.Event> _preQuestEvents, List<StoryEvent.Event> _postQuestEvents)
	{
		m_Stage = _stage;
		m_IsLastQuestOfStage = _isLast;

		// The hash comes from the GameObject name, so renaming a quest object changes m_Hash and
		// any lookup keyed on it.
		m_Hash = name.GetHashCode();
		m_SubQuests = new Dictionary<string, StoryQuest>();
		
		m_PreQuestEvents = _preQuestEvents;
		m_PostQuestEvents = _postQuestEvents;
		
		// Only container quest types collect their children. Every child transform must carry a
		// StoryQuest, or GetComponent returns null and adding it throws.
		if(m_Type == Quest.Type.Multi || m_Type == Quest.Type.MultiSequential || m_Type == Quest.Type.RandomPickOne || m_Type == Quest.Type.RandomPickOneSideQuest)
		{
			foreach (Transform c in transform)
			{
				StoryQuest queststory = c.GetComponent<StoryQuest>();
				// Children are keyed by GameObject name, so two siblings with the same name leave
				// only the last one in the table.
				m_SubQuests[queststory.name] = queststory;
				// Sub-quests are never the last quest of a stage and get no pre or post events of
				// their own.
				queststory.Initialize(_stage, false, null, null);
			}
		}
	}
	
	public void ComputeMapInfo()
	{
		if(m_Type == Quest.Type.MultiMainDungeons)
		{
			// The first child is the template dungeon sub-quest. It is reused for the first main
			// dungeon and cloned for each further one.
			StoryQuest _subQuestDungeonFab = transform.GetChild(0).GetComponent<StoryQuest>();
			
			List<MiniHexInfo> _mainDungeons = new List<MiniHexInfo>();
			// Only dungeon mini hexes of type Main_Quest get a sub-quest. If there are none, the
			// template keeps its inspector dungeon ID and is not added to m_SubQuests.
			foreach(MiniHexInfo _mh in GameLogic.Instance.m_MiniHexList[MiniHexInfo.MiniHexType.Dungeon])
			{
				MiniHexDungeon _md = (MiniHexDungeon)_mh;
				if(_md.m_Type == MiniHexDungeon.Type.Main_Quest)
					_mainDungeons.Add(_md);
			}		
			int i = 0;
			foreach(MiniHexInfo _mainDungeon in _mainDungeons)
			{
				MiniHexDungeon _md = (MiniHexDungeon) _mainDungeon;
				StoryQuest _newSubQuest = null;
				GameObject _newSubGO = null;
				// With three main dungeons the sub-quests are the template itself, then clones
				// named template_1 and template_2, so their dictionary keys stay distinct.
				if(i == 0)
				{
					_newSubQuest = _subQuestDungeonFab;
					_newSubGO = _newSubQuest.gameObject;
				}
				else
				{
					_newSubQuest = GameObject.Instantiate(_subQuestDungeonFab);
					_newSubGO = _newSubQuest.gameObject;
					_newSubGO.name = _subQuestDungeonFab.name + "_" + i;
				}
				i++;
				// Clones are parented under this quest so later walks over its children see them.
				_newSubGO.transform.parent = transform;
				_newSubGO.transform.localPosition = Vector3.zero;
				
				// Each sub-quest's dungeon is overwritten with the dungeon found on the map,
				// whatever the template held.
				_newSubQuest.m_DungeonID = FTK_dungeonEncounter.GetEnum(_md.GetDBEntry().m_ID);
				
				m_SubQuests[_newSubGO.name] = _newSubQuest;
				// This runs after Initialize, because it uses the m_Stage that Initialize sets.
				_newSubQuest.Initialize(m_Stage, false, null, null);
			}
		}
	}
	
	public Quest GetQuestObject()
	{
		return m_Quest;
	}
}
