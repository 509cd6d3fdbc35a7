/*
 * Schedules and runs mini-encounter turn work. For each level it picks distinct absolute rounds
 * for natural spawns. Each turn it updates existing encounters, spawns on a scheduled round, and
 * then may reveal a cult device or place a Vexor statue. SetWaitRound holds the round, and each
 * branch reaches UpdateTurnAfterMessages through ContinueFSM callbacks; that method rebuilds the
 * schedule after a level change and resumes the round. Query helpers filter the mini-encounter POI
 * list by type, realm, consumption and hidden state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

public class MiniEncounterManager : GameLogicManagerBase
{
	public MiniEncounterManager()
	{
	}

	/// <summary>
	/// On a loaded game the schedule is not rebuilt, and the m_SpawnOnTurns and m_LastGameLevel
	/// already held are kept.
	/// </summary>
	public override void Initialize(bool _isLoadGame)
	{
		if (!_isLoadGame)
		{
			this.GenerateSpawnOnTurnsThisLevel();
		}
	}

	private void GenerateSpawnOnTurnsThisLevel()
	{
		this.m_LastGameLevel = GameFlow.Instance.CurrentGameLevel;
		this.m_SpawnOnTurns.Clear();
		for (int i = 0; i < GameDefinition.Instance.m_MiniEncounterSpawnsPerDay; i++)
		{
			int turnMarkerNumber;
			// Rerolls until the number is new. There are only RoundsPerDay - 1 possible values, so
			// spawns per day must not exceed that for this loop to end.
			for (turnMarkerNumber = this.GetTurnMarkerNumber(); this.m_SpawnOnTurns.Contains(turnMarkerNumber); turnMarkerNumber = this.GetTurnMarkerNumber())
			{
			}
			this.m_SpawnOnTurns.Add(turnMarkerNumber);
		}
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so offset 0 is never picked. With
	/// RoundsPerDay 5 on level 2, the offset is 1 to 4 plus 10, giving one of 11 to 14.
	/// </summary>
	private int GetTurnMarkerNumber()
	{
		int turnMarker = UnityEngine.Random.Range(1, GameFlow.Instance.RoundsPerDay);
		return turnMarker + GameFlow.Instance.CurrentGameLevel * GameFlow.Instance.RoundsPerDay;
	}

	public override void UpdateTurn(bool _isNewRound)
	{
		GameLogic.Instance.SetWaitRound();
		foreach (MiniEncounter miniEncounter in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.MiniEncounter))
		{
			if (miniEncounter != null)
			{
				miniEncounter.UpdateTurn(_isNewRound);
			}
		}
		if (this.m_SpawnOnTurns.Contains(GameFlow.Instance.m_RoundCount))
		{
			// Removing the entry first keeps one scheduled round from spawning twice.
			this.m_SpawnOnTurns.Remove(GameFlow.Instance.m_RoundCount);
			base.StartCoroutine(this.SpawnMiniEncounter(new ContinueFSM(new Action(this.UpdateTurnAfterSpawn), ContinueFSM.WaitClients.Self)));
		}
		else
		{
			this.UpdateTurnAfterSpawn();
		}
	}

	private void UpdateTurnAfterSpawn()
	{
		MiniEncounter revealCultDevice = this.GetRevealCultDevice();
		if (revealCultDevice != null)
		{
			FTK_talkingHead.ID generalMessageTalker = GameDefinition.Instance.m_GeneralMessageTalker;
			string revealMessage = FTK_talkingHeadDB.Get(generalMessageTalker).m_RevealCultDevice;
			MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(new Action(this.UpdateTurnAfterMessages), ContinueFSM.WaitClients.Self), MessageCoordinator.MessageType.CultDeviceReveal, new object[]
			{
				PhotonNetwork.player.ID,
				revealCultDevice.m_HexLand.GetHexLandID(),
				revealMessage
			});
		}
		else if (GameFlow.Instance.FullChaos)
		{
			base.StartCoroutine(this.SpawnVexorStatues(new ContinueFSM(new Action(this.UpdateTurnAfterMessages), ContinueFSM.WaitClients.Self)));
		}
		else
		{
			this.UpdateTurnAfterMessages();
		}
	}

	private void UpdateTurnAfterMessages()
	{
		// A level above the one the schedule was built for makes its rounds stale, so a fresh set
		// is generated before the round resumes.
		if (GameFlow.Instance.CurrentGameLevel > this.m_LastGameLevel)
		{
			this.GenerateSpawnOnTurnsThisLevel();
		}
		GameLogic.Instance.ResumeWaitRound();
	}

	/// <summary>
	/// Uses the first of three rolled hexes that exists and is not edge water, then stops even if
	/// no encounter type fits it, so at most one encounter spawns per call. Missing candidates are
	/// logged.
	/// </summary>
	private IEnumerator SpawnMiniEncounter(ContinueFSM _cfsm)
	{
		GameLogic.Instance.SetWaitRound();
		HexLand[] hexoptions = new HexLand[3];
		for (int i = 0; i < hexoptions.Length; i++)
		{
			hexoptions[i] = FTKHex.Instance.GetRandomHexNearPlayers(12f, 0f, true, true, false, true, true, FTK_realm.ID.None, null);
		}
		for (int j = 0; j < hexoptions.Length; j++)
		{
			if (hexoptions[j])
			{
				bool spawn = true;
				if (hexoptions[j].IsEdgeWater())
				{
					spawn = false;
				}
				if (spawn)
				{
					FTK_miniEncounter.ID miniEncounterToSpawn = GameLogic.Instance.GetMiniEncounter(hexoptions[j], FTK_miniEncounter.SpawnOption.Natural);
					if (miniEncounterToSpawn != FTK_miniEncounter.ID.None)
					{
						FTK_miniEncounter meDB = FTK_miniEncounterDB.GetDB().GetEntry(miniEncounterToSpawn);
						bool spawnAsKnown = false;
						if (UnityEngine.Random.value < meDB.m_KnownChance)
						{
							spawnAsKnown = true;
						}
						GameFlowMC.Instance.RPC("SpawnMiniEncounterHex", new object[]
						{
							hexoptions[j].m_ParentIndex,
							hexoptions[j].m_Index,
							(int)miniEncounterToSpawn,
							spawnAsKnown,
							false
						});
						// Polls each frame until the RPC has given the hex a POI. It then pauses
						// briefly if the hex is revealed and the overworld camera is active.
						while (!hexoptions[j].m_POI)
						{
							yield return null;
						}
						if (hexoptions[j].m_IsRevealed && FTKHub.Instance.m_OverworldCamera.gameObject.activeSelf)
						{
							yield return new WaitForSeconds(0.5f);
						}
					}
					break;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("No valid hex");
			}
		}
		GameLogic.Instance.ResumeWaitRound();
		_cfsm.Continue(null);
		yield break;
	}

	/// <summary>
	/// Adds at most one Vexor statue, and none while one already exists or while the current
	/// character is in a dungeon. When a statue is placed, the chaos statue message finishes the
	/// turn through ChaosStatueMessageComplete instead of _cfsm; every other branch continues
	/// _cfsm.
	/// </summary>
	private IEnumerator SpawnVexorStatues(ContinueFSM _cfsm)
	{
		bool spawnStatues = true;
		foreach (MiniEncounter miniEncounter in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.MiniEncounter))
		{
			if (miniEncounter.m_Type == FTK_miniEncounter.ID.VexorStatue)
			{
				spawnStatues = false;
				break;
			}
		}
		if (spawnStatues)
		{
			if (!GameLogic.Instance.GetCurrentCOW().IsInDungeon())
			{
				float minDist = 6f;
				float maxDist = 12f;
				HexLand spawnHex = FTKHex.Instance.GetRandomHexNearPlayers(maxDist, minDist, true, false, false, true, true, FTK_realm.ID.None, null);
				if (spawnHex != null)
				{
					GameFlowMC.Instance.RPC("SpawnMiniEncounterHex", new object[]
					{
						spawnHex.m_ParentIndex,
						spawnHex.m_Index,
						(int)FTK_miniEncounter.ID.VexorStatue,
						true,
						false
					});
					while (spawnHex.m_POI == null)
					{
						yield return null;
					}
					spawnHex.m_POI.m_FollowHelper.SetCameraTarget(true);
					yield return new WaitForSeconds(0.5f);
					MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(new Action(this.ChaosStatueMessageComplete), ContinueFSM.WaitClients.Self), MessageCoordinator.MessageType.ChaosStatue, new object[0]);
				}
				else
				{
					_cfsm.Continue(null);
				}
			}
			else
			{
				_cfsm.Continue(null);
			}
		}
		else
		{
			_cfsm.Continue(null);
		}
		yield break;
	}

	/// <summary>
	/// A reveal needs reveals allowed by difficulty, a life pool of zero or less, a dead player,
	/// and a current character outside a dungeon.
	/// </summary>
	private MiniEncounter GetRevealCultDevice()
	{
		if (!GameFlow.Instance.GameDifficulty.m_AllowCultDeviceReveal)
		{
			return null;
		}
		if (GameFlow.Instance.m_LifePool > 0)
		{
			return null;
		}
		if (!FTKHub.Instance.AnyDeadPlayers())
		{
			return null;
		}
		if (GameLogic.Instance.GetCurrentCOW().IsInDungeon())
		{
			return null;
		}
		List<FTK_miniEncounter.ID> list = new List<FTK_miniEncounter.ID>
		{
			FTK_miniEncounter.ID.CultDeviceA,
			FTK_miniEncounter.ID.CultDeviceB,
			FTK_miniEncounter.ID.fairyFountain
		};
		// Any visible, unconsumed device of these types blocks a reveal. Otherwise the nearest
		// hidden one is returned, or null if there is none.
		foreach (MiniEncounter miniEncounter in this.GetMiniEncounterHexesOfType(list, FTK_realm.ID.None, true, false))
		{
			if (!miniEncounter.m_Hidden)
			{
				return null;
			}
		}
		return this.GetClosestMiniEncounterOfType(new List<FTK_miniEncounter.ID>(list), FTK_realm.ID.None, true, true);
	}

	private MiniEncounter GetLoreStoreStore()
	{
		List<FTK_miniEncounter.ID> list = new List<FTK_miniEncounter.ID>
		{
			FTK_miniEncounter.ID.LoreStoreStore
		};
		foreach (MiniEncounter miniEncounter in this.GetMiniEncounterHexesOfType(list, FTK_realm.ID.None, true, false))
		{
			return miniEncounter;
		}
		return null;
	}

	/// <summary>
	/// Picks the match nearest to the average position of players not waiting to respawn. Matches
	/// 100000 units or more away are never chosen.
	/// </summary>
	public MiniEncounter GetClosestMiniEncounterOfType(List<FTK_miniEncounter.ID> _lookForType, FTK_realm.ID _realm, bool _checkConsume, bool _onlyHidden)
	{
		List<MiniHexInfo> list = new List<MiniHexInfo>();
		foreach (MiniEncounter item in this.GetMiniEncounterHexesOfType(_lookForType, _realm, _checkConsume, _onlyHidden))
		{
			list.Add(item);
		}
		MiniEncounter result = null;
		if (list.Count > 0)
		{
			float closestDistance = 100000f;
			Vector3 averagePosition = Vector3.zero;
			int playerCount = 0;
			foreach (CharacterOverworld characterOverworld in FTKHub.Instance.m_CharacterOverworlds)
			{
				if (!characterOverworld.m_WaitForRespawn)
				{
					averagePosition += characterOverworld.transform.position;
					playerCount++;
				}
			}
			averagePosition /= (float)playerCount;
			foreach (MiniEncounter miniEncounter in list)
			{
				float distance = Vector3.Distance(averagePosition, miniEncounter.transform.position);
				if (distance < closestDistance)
				{
					closestDistance = distance;
					result = miniEncounter;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// A realm of None skips the realm test. _checkConsume drops consumed encounters and
	/// _onlyHidden drops visible ones.
	/// </summary>
	public List<MiniEncounter> GetMiniEncounterHexesOfType(List<FTK_miniEncounter.ID> _lookFor, FTK_realm.ID _realm, bool _checkConsume, bool _onlyHidden)
	{
		List<MiniEncounter> list = new List<MiniEncounter>();
		foreach (MiniEncounter miniEncounter in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.MiniEncounter))
		{
			if (_lookFor.Contains(miniEncounter.m_Type))
			{
				if (_realm != FTK_realm.ID.None && miniEncounter.m_HexLand.GetRealm() != _realm)
				{
					continue;
				}
				if (_checkConsume && miniEncounter.m_HasBeenConsumed)
				{
					continue;
				}
				if (_onlyHidden && !miniEncounter.m_Hidden)
				{
					continue;
				}
				list.Add(miniEncounter);
			}
		}
		return list;
	}

	public void ChaosStatueMessageComplete()
	{
		// Takes the place of the ContinueFSM handed to SpawnVexorStatues, after clearing the
		// camera's target shift.
		OverworldCamera.Instance.m_RtsCamera.m_TargetShift = 0f;
		this.UpdateTurnAfterMessages();
	}

	/// <summary>
	/// Duplicates are only logged, so each ID is stored at most once.
	/// </summary>
	public void AddToOncePerSession(FTK_miniEncounter.ID _mini)
	{
		if (this.m_OncePerSession.Contains(_mini))
		{
			UnityEngine.Debug.Log("Mini Encounter Once Per Session already contains " + _mini.ToString() + ", check code");
		}
		else
		{
			this.m_OncePerSession.Add(_mini);
		}
	}

	public bool HasOncePerSessionEntry(FTK_miniEncounter.ID _mini)
	{
		return this.m_OncePerSession.Contains(_mini);
	}

	public int m_BaseBuyIn;

	public int m_MaxGambleChances;

	public int m_BaseTrainerCost;

	public float m_BaseTrainerGain;

	public int m_BaseWellCost;

	public float m_BaseWellChance;

	public float m_BaseWellGain;

	public float m_BaseFortuneTellerChance;

	/// <summary>
	/// Absolute round numbers still due a spawn; entries are removed as they fire.
	/// </summary>
	[FTKSerialize]
	public List<int> m_SpawnOnTurns = new List<int>();

	/// <summary>
	/// Level the current schedule was built for.
	/// </summary>
	[FTKSerialize]
	private int m_LastGameLevel;

	private List<FTK_miniEncounter.ID> m_OncePerSession = new List<FTK_miniEncounter.ID>();
}
