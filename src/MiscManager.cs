/*
 * Keeps three shuffled decks of dead adventurer IDs and runs turn upkeep for non-encounter hex
 * POIs. GetDeadAdventurer draws from the ocean, backer or normal deck, refills an empty deck from
 * the database, and redraws when an entry does not fit the requested place. UpdateTurn updates
 * utilities, fires, portals, safe camps, dungeons, dead adventurers and boats, and queues chaos
 * hexes through UpdateChaosHex. It then holds the round until all clients finish decay.
 * TrickleChaosHexSequence then creates the queued chaos hexes a few per frame and resumes the
 * round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

public class MiscManager : GameLogicManagerBase
{
	public MiscManager()
	{
	}

	public override void Initialize(bool _isLoadGame)
	{
	}

	/// <summary>
	/// Refills from every entry flagged m_Backer, shuffled with the caller's generator.
	/// </summary>
	private void LoadBackerDeadAdventurers(FTKRandom _rand)
	{
		this.m_BackerDeadAdventurers.Clear();
		foreach (FTK_deadAdventurer ftk_deadAdventurer in FTK_deadAdventurerDB.GetDB().m_Array)
		{
			if (ftk_deadAdventurer.m_Backer)
			{
				this.m_BackerDeadAdventurers.Add(FTK_deadAdventurer.GetEnum(ftk_deadAdventurer.m_ID));
			}
		}
		FTKUtil.Shuffle<FTK_deadAdventurer.ID>(this.m_BackerDeadAdventurers, _rand);
	}

	/// <summary>
	/// Takes every non-backer entry, ocean ones included; GetDeadAdventurer discards those that do
	/// not fit the request.
	/// </summary>
	private void LoadNormalDeadAdventurers(FTKRandom _rand)
	{
		this.m_NormalDeadAdventurers.Clear();
		foreach (FTK_deadAdventurer ftk_deadAdventurer in FTK_deadAdventurerDB.GetDB().m_Array)
		{
			if (!ftk_deadAdventurer.m_Backer)
			{
				this.m_NormalDeadAdventurers.Add(FTK_deadAdventurer.GetEnum(ftk_deadAdventurer.m_ID));
			}
		}
		FTKUtil.Shuffle<FTK_deadAdventurer.ID>(this.m_NormalDeadAdventurers, _rand);
	}

	/// <summary>
	/// An ocean draw needs at least one non-backer Ocean entry, because the deck is read at index 0
	/// right after this refill.
	/// </summary>
	private void LoadOceanDeadAdventurers(FTKRandom _rand)
	{
		this.m_OceanDeadAdventurers.Clear();
		foreach (FTK_deadAdventurer ftk_deadAdventurer in FTK_deadAdventurerDB.GetDB().m_Array)
		{
			if (!ftk_deadAdventurer.m_Backer)
			{
				if (ftk_deadAdventurer.m_Spawn == FTK_deadAdventurer.SpawnOption.Ocean)
				{
					this.m_OceanDeadAdventurers.Add(FTK_deadAdventurer.GetEnum(ftk_deadAdventurer.m_ID));
				}
			}
		}
		FTKUtil.Shuffle<FTK_deadAdventurer.ID>(this.m_OceanDeadAdventurers, _rand);
	}

	public FTK_deadAdventurer.ID GetDeadAdventurer(FTK_deadAdventurer.SpawnOption _s, FTKRandom _random)
	{
		UnityEngine.Debug.Log("GetDeadAdventurer Random " + _random.NextFloat());
		// Ocean requests take the next ocean card with no spawn check and do not count toward the
		// backer cadence.
		if (_s == FTK_deadAdventurer.SpawnOption.Ocean)
		{
			if (this.m_OceanDeadAdventurers.Count == 0)
			{
				this.LoadOceanDeadAdventurers(_random);
			}
			FTK_deadAdventurer.ID result = this.m_OceanDeadAdventurers[0];
			this.m_OceanDeadAdventurers.RemoveAt(0);
			return result;
		}
		// With m_BackerDeadAdvFrequency at 2, non-ocean draws alternate normal, backer, normal,
		// backer, and the count resets to 0 on each backer draw.
		this.m_DeadAdvCount++;
		FTK_deadAdventurer.ID id = FTK_deadAdventurer.ID.None;
		if (this.m_DeadAdvCount == MiscManager.m_BackerDeadAdvFrequency)
		{
			this.m_DeadAdvCount = 0;
			if (this.m_BackerDeadAdventurers.Count == 0)
			{
				this.LoadBackerDeadAdventurers(_random);
			}
			id = this.m_BackerDeadAdventurers[0];
			this.m_BackerDeadAdventurers.RemoveAt(0);
		}
		else
		{
			if (this.m_NormalDeadAdventurers.Count == 0)
			{
				this.LoadNormalDeadAdventurers(_random);
			}
			id = this.m_NormalDeadAdventurers[0];
			this.m_NormalDeadAdventurers.RemoveAt(0);
		}
		// Any fits everywhere. A Dungeon request rejects Natural and Ocean entries, a Natural
		// request rejects Dungeon and Ocean entries, and other requests accept all.
		bool validSpawn = true;
		FTK_deadAdventurer.SpawnOption spawn = FTK_deadAdventurerDB.Get(id).m_Spawn;
		if (spawn != FTK_deadAdventurer.SpawnOption.Any)
		{
			if (_s == FTK_deadAdventurer.SpawnOption.Dungeon)
			{
				if (spawn == FTK_deadAdventurer.SpawnOption.Natural || spawn == FTK_deadAdventurer.SpawnOption.Ocean)
				{
					validSpawn = false;
				}
			}
			if (_s == FTK_deadAdventurer.SpawnOption.Natural)
			{
				if (spawn == FTK_deadAdventurer.SpawnOption.Dungeon || spawn == FTK_deadAdventurer.SpawnOption.Ocean)
				{
					validSpawn = false;
				}
			}
		}
		if (validSpawn)
		{
			return id;
		}
		// The rejected card is already removed, so the retry draws the next one. The retry also
		// increments m_DeadAdvCount, so a rejected normal draw can be followed directly by a
		// backer draw.
		return this.GetDeadAdventurer(_s, _random);
	}

	public override void UpdateTurn(bool _isNewRound)
	{
		foreach (MiniHexUtility miniHexUtility in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Utility))
		{
			miniHexUtility.UpdateTurn(_isNewRound);
			FTK_utility.ID id = miniHexUtility.m_ID;
			if (id != FTK_utility.ID.KrakenWard)
			{
				if (id != FTK_utility.ID.NightMarket)
				{
					continue;
				}
			}
			else
			{
				// An active KrakenWard is switched off on all clients while it rains. A
				// NightMarket below is switched on at night when deactivated and off by day when
				// active.
				if (miniHexUtility.m_UtilityActivated && GameLogic.Instance.m_WeatherManager.IsItRaining())
				{
					miniHexUtility.RPCAllSelf("ToggleActivateUtility", new object[]
					{
						false,
						false
					});
				}
				continue;
			}
			if (miniHexUtility.m_Deactivated && FTKHub.Instance.m_TimeOfDayProperties.IsItNight())
			{
				miniHexUtility.RPCAllSelf("ToggleActivateUtility", new object[]
				{
					true,
					false
				});
			}
			else if (!miniHexUtility.m_Deactivated && !FTKHub.Instance.m_TimeOfDayProperties.IsItNight())
			{
				miniHexUtility.RPCAllSelf("ToggleActivateUtility", new object[]
				{
					false,
					true
				});
			}
		}
		this.UpdateChaosHex();
		foreach (MiniHexFire miniHexFire in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Fire))
		{
			miniHexFire.UpdateTurn(_isNewRound);
			// Fires pass their own m_Destroy and _isNewRound to the cleanup test; portals and safe
			// camps use this manager's decay settings instead.
			if (GameLogic.Instance.IsCleanUpHex(miniHexFire.m_Destroy, miniHexFire, _isNewRound))
			{
				miniHexFire.RPCAllSelf("DecayHexRPC", new object[]
				{
					FTK_hexDecayTime.ID.VerySlow
				});
			}
		}
		foreach (MiniHexPortal miniHexPortal in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Portal))
		{
			miniHexPortal.UpdateTurn(_isNewRound);
			if (GameLogic.Instance.IsCleanUpHex(this.m_PortalDecay, miniHexPortal))
			{
				miniHexPortal.RPCAllSelf("DecayHexRPC", new object[]
				{
					FTK_hexDecayTime.ID.Slow
				});
			}
		}
		foreach (MiniHexSafeCamp miniHexSafeCamp in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.SafeCamp))
		{
			miniHexSafeCamp.UpdateTurn(_isNewRound);
			if (GameLogic.Instance.IsCleanUpHex(this.m_SafeCampDecay, miniHexSafeCamp))
			{
				miniHexSafeCamp.RPCAllSelf("DecayHexRPC", new object[]
				{
					FTK_hexDecayTime.ID.Slow
				});
			}
		}
		foreach (MiniHexDungeon miniHexDungeon in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Dungeon))
		{
			miniHexDungeon.UpdateTurn(_isNewRound);
		}
		// Every dead adventurer hex is sent a Slow decay each turn, with no cleanup test.
		foreach (MiniHexDeadAdventurer miniHexDeadAdventurer in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.DeadAdventurer))
		{
			miniHexDeadAdventurer.RPCAllSelf("DecayHexRPC", new object[]
			{
				FTK_hexDecayTime.ID.Slow
			});
		}
		foreach (MiniHexBoat miniHexBoat in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Boat))
		{
			miniHexBoat.UpdateTurn(_isNewRound);
		}
		GameLogic.Instance.SetWaitRound();
		// The ContinueFSM waits on all clients before TrickleChaosHex runs, and that sequence
		// resumes the round held here.
		ContinueFSM continueFSM = new ContinueFSM(new Action(this.TrickleChaosHex), ContinueFSM.WaitClients.All);
		GameLogic.Instance.RPCAllSelf("WaitForDecayFinishRPC", new object[]
		{
			continueFSM
		});
	}

	private void TrickleChaosHex()
	{
		base.StartCoroutine(this.TrickleChaosHexSequence());
	}

	private void UpdateChaosHex()
	{
		if (GameFlow.Instance.IsThereChaos)
		{
			int chaosCount = GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Chaos).Count;
			// Example: 40 keys, chaos 0.5 and multiplier 1 give a target of 20. With 5 existing,
			// 15 are missing, which falls in the under-25 band, so 8 are queued.
			int targetCount = FTKUtil.RoundToInt((float)GameLogic.Instance.m_BigHexInRealm.Keys.Count * GameFlow.Instance.m_Chaos * GameFlow.Instance.GameDifficulty.m_ChaosHexesMultiplier);
			int missing = targetCount - chaosCount;
			int spawnCount = 0;
			if (missing > 0)
			{
				if (missing < 10)
				{
					spawnCount = 3;
				}
				else if (missing < 25)
				{
					spawnCount = 8;
				}
				else if (missing < 50)
				{
					spawnCount = 15;
				}
				else
				{
					spawnCount = 25;
				}
			}
			// Caps the batch at the shortfall, so 2 missing queues 2 rather than 3. With none
			// missing, the count stays at or below zero and nothing is queued.
			spawnCount = Mathf.Clamp(spawnCount, 0, missing);
			this.m_SpawnChaosHexList.Clear();
			for (int i = 0; i < spawnCount; i++)
			{
				HexLand randomAllLandHex = FTKHex.Instance.GetRandomAllLandHex();
				if (randomAllLandHex)
				{
					this.m_SpawnChaosHexList.Add(randomAllLandHex);
					// The start POI marks the hex as a placeholder until TrickleChaosHexSequence
					// clears it and instantiates the chaos hex.
					randomAllLandHex.m_POI = FTKHub.Instance.m_StartPOI;
				}
			}
			if (chaosCount > targetCount)
			{
				// Surplus chaos hexes decay from the front of the current list, and the bounds
				// check keeps j inside it.
				int excess = chaosCount - targetCount;
				for (int j = 0; j < excess; j++)
				{
					if (j < GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Chaos).Count)
					{
						GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Chaos)[j].RPCAllSelf("DecayHexRPC", new object[]
						{
							FTK_hexDecayTime.ID.VerySlow
						});
					}
				}
			}
		}
		else
		{
			// Without chaos, nothing is queued and every chaos hex is sent a VerySlow decay.
			this.m_SpawnChaosHexList.Clear();
			foreach (MiniHexChaos miniHexChaos in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Chaos))
			{
				miniHexChaos.RPCAllSelf("DecayHexRPC", new object[]
				{
					FTK_hexDecayTime.ID.VerySlow
				});
			}
		}
	}

	/// <summary>
	/// Spawns five per frame, so 12 queued hexes are created over three frames: 5, 5 and 2.
	/// </summary>
	private IEnumerator TrickleChaosHexSequence()
	{
		int numberToSpawnPerFrame = 5;
		int count = numberToSpawnPerFrame;
		foreach (HexLand hl in this.m_SpawnChaosHexList)
		{
			hl.m_POI = null;
			GameObject go = PhotonNetwork.InstantiateSceneObject("MMchaos", hl.transform.position, Quaternion.identity, 0, new object[]
			{
				false,
				hl.m_ParentIndex,
				hl.m_Index
			});
			go.GetComponent<MiniHexInfo>().RPCAllSelf("StateDataDeserialize", new object[]
			{
				string.Empty,
				true
			});
			count--;
			if (count == 0)
			{
				count = numberToSpawnPerFrame;
				yield return null;
			}
		}
		GameLogic.Instance.ResumeWaitRound();
		yield break;
	}

	/// <summary>
	/// Hex IDs, not HexLand objects, go through the RPC and are resolved back on receipt.
	/// </summary>
	public void CreateTwoPortals(HexLand _portal1, HexLand _portal2, ContinueFSM _cfsm)
	{
		this.RPC("CreateTwoPortalsRPC", new object[]
		{
			_portal1.GetHexLandID(),
			_portal2.GetHexLandID(),
			_cfsm
		});
	}

	[PunRPC]
	public void CreateTwoPortalsRPC(HexLandID _portalID1, HexLandID _portalID2, ContinueFSM _cfsm)
	{
		HexLand portal1 = _portalID1.GetHexLand();
		HexLand portal2 = _portalID2.GetHexLand();
		// Portals are made only when both hexes are empty, each pointing to the other. _cfsm is
		// continued either way, so the caller is not left waiting.
		if (portal1.m_POI == null && portal2.m_POI == null)
		{
			this.InstantiatePortal(portal1, portal2);
			this.InstantiatePortal(portal2, portal1);
		}
		else
		{
			UnityEngine.Debug.LogError("CreateTwoPortalsRPC");
		}
		_cfsm.Continue(null);
	}

	private void InstantiatePortal(HexLand _target, HexLand _destination)
	{
		// The destination's hex ID rides in the instantiation data after the target's indices.
		GameObject portal = PhotonNetwork.InstantiateSceneObject("MMportal", _target.transform.position, Quaternion.identity, 0, new object[]
		{
			false,
			_target.m_ParentIndex,
			_target.m_Index,
			_destination.GetHexLandID()
		});
		portal.GetComponent<MiniHexInfo>().RPCAllSelf("StateDataDeserialize", new object[]
		{
			string.Empty,
			true
		});
	}

	private static int m_BackerDeadAdvFrequency = 2;

	public int m_FireLifeTimeMin = 5;

	public int m_FireLifeTimeMax = 10;

	[FTKSerialize]
	public int m_DeadAdvCount;

	[FTKSerialize]
	public List<FTK_deadAdventurer.ID> m_BackerDeadAdventurers = new List<FTK_deadAdventurer.ID>();

	[FTKSerialize]
	public List<FTK_deadAdventurer.ID> m_NormalDeadAdventurers = new List<FTK_deadAdventurer.ID>();

	[FTKSerialize]
	public List<FTK_deadAdventurer.ID> m_OceanDeadAdventurers = new List<FTK_deadAdventurer.ID>();

	public int m_StartFireCount;

	public int m_PortalDecay;

	public int m_SafeCampDecay;

	public int m_BaseBoatRepairCost;

	/// <summary>
	/// Filled by UpdateChaosHex and read by TrickleChaosHexSequence; it is cleared only at the next
	/// UpdateChaosHex.
	/// </summary>
	private List<HexLand> m_SpawnChaosHexList = new List<HexLand>();
}
