/*
 * Turn flow, death and revival, encounter wrap-up and shipwreck handling for a player's overworld
 * character. Turns start and end through Photon RPCs that set flags, reset the HUD and send events
 * to the turn state machine once the camera has settled. Respawn, encounter-finish and scatter
 * work runs as coroutines that wait on cameras, animators or a sinking boat, and ends by calling
 * Continue on the ContinueFSM passed in. The caller's state machine resumes only then. Shore
 * finding uses physics sphere casts against shore hexes whose layer and colliders are switched on
 * only for the duration of the search.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google2u;
using FTKHelp;
using StatsAchievements;

public partial class CharacterOverworld : FTKNetworkNonMC
{

	/// <summary>
	/// Skips a position that lies within half a hex unit of any position already in the list, so
	/// nearby destinations are merged into one entry.
	/// </summary>
	private void AddPositionList( List<Vector3> _list, Vector3 _pos )
	{
		// With HEX_UNIT 2, a point 0.9 away from an existing one is dropped (0.9 < 1.0), but one
		// 1.1 away is added.
		foreach( Vector3 pos in _list )
		{
			if( (_pos - pos).magnitude < GameLogic.HEX_UNIT * 0.5f )
				return;
		}
		_list.Add( _pos );
	}

	private void AddQuestLocation( Quest _quest, List<Vector3> _list )
	{
		// Multi-many quests add the current destination of each sub-quest, looked up in the quest
		// table by ID; other quests add only their own destination.
		if( _quest.IsMultiMany() )
		{
			foreach( int id in _quest.m_SubQuestIDs )
			{
				AddPositionList( _list, GameLogic.Instance.m_QuestTable[id].GetCurrentDestinationLocation() );
			}
		}
		else
		{
			AddPositionList( _list, _quest.GetCurrentDestinationLocation() );
		}
	}

	public IEnumerator InventoryToggleSequence(bool _toggle)
    {
		// Waits one frame before opening or closing the inventory UI.
		yield return null;

		if(_toggle)
			FTKUI.Instance.m_PlayerInventory.ShowCharacterInventory(this, false);
		else
            FTKUI.Instance.m_PlayerInventory.CloseInventory();
    }
    
	/// <summary>
	/// Inturrupt Player Focus Move
	/// </summary>
	/// <param name="_IFocus"></param>
	public void FocusInterrupt(IFocusSlotCallBack _IFocus)
	{
		// The slot animation is interrupted before the focus is refunded, and the HUD is refreshed
		// last so it shows the reset value.
		_IFocus.FocusSlotAnimateInterrupt();

		// Remove the spent focus amount
		if(m_CharacterStats.SpentFocus > 0)
		{
			m_CharacterStats.ResetSpentFocus( true );
		}

		m_UIPlayMainHud.UpdateHud();
	}

	public int GetTownRespawnXpPenalty()
	{
		// Loses a difficulty-based share of current XP, rounded; e.g. 250 XP with a loss of 0.1
		// gives a penalty of 25.
		return FTKUtil.RoundToInt( m_CharacterStats.m_PlayerXP * GameFlow.Instance.GameDifficulty.m_TownRespawnXpLoss );
	}

	public MiniHexDungeon.EncounterType GetActualDungeonEncounter( MiniHexDungeon.EncounterType _encounterType )
    {
        // With the Mimic Whisper skill, a mimic chest is reported as the plain chest of the same
        // locked state; every other encounter type is returned unchanged.
        if (_encounterType == MiniHexDungeon.EncounterType.UnlockedChestMimic )
        {
            if (m_CharacterStats.m_CharacterSkills.m_MimicWhisper)
            {
                return MiniHexDungeon.EncounterType.UnlockedChest;
            }
        }
        else if (_encounterType == MiniHexDungeon.EncounterType.LockedChestMimic)
        {
            if (m_CharacterStats.m_CharacterSkills.m_MimicWhisper)
            {
                return MiniHexDungeon.EncounterType.LockedChest;
            }
        }
        return _encounterType;
    }

	[PunRPC]
	public void RespawnRPC( HexLandID _respawnHex, ResurrectionType _type, ContinueFSM _cfsm )
	{
		// The RPC only starts the coroutine, so the respawn sequence can wait on time and
		// animation across frames.
		StartCoroutine( RespawnSequence( _respawnHex, _type, _cfsm ) );
	}

	private IEnumerator RespawnSequence( HexLandID _respawnHex, ResurrectionType _type, ContinueFSM _cfsm )
	{
		// Clears the dead state and per-death penalties first: abandoned rounds, poison (set with
		// -3) and every active curse.
		m_WaitForRespawn = false;
		m_UIPlayMainHud.SetDeath( false );

		m_CharacterStats.m_RoundsAbandoned = 0;		
		m_CharacterStats.SetPoison( -3, false, false );

		m_CharacterStats.RemoveAllActiveCurses( false );

		HexLand hl = FTKHub.Instance.GetHexLand( _respawnHex );


		// Inside a dungeon while the overlay camera is shown, the combat dummy is brought out of
		// ragdoll. Non-arrow rigidbodies become kinematic, the backpack goes back to its stored
		// local pose and the animator is turned back on.
		if( IsInDungeon() && OverlayCamera.Instance.gameObject.activeSelf )
		{
			if( m_CurrentDummy.m_EventListener == null )
			{
                m_CurrentDummy.RemoveAllProficiencies();
			}
			else if( m_CurrentDummy.m_EventListener.m_AnimRoot != null && m_CurrentDummy.m_EventListener.m_DoRagdoll )
			{
				m_CurrentDummy.m_EventListener.m_DoRagdoll = false;
				Rigidbody[] rb = m_CurrentDummy.m_EventListener.m_AnimRoot.GetComponentsInChildren<Rigidbody>();

				foreach( Rigidbody rbo in rb )
				{
					FTKArrow ftkarrow = rbo.GetComponent<FTKArrow>();
					// Arrow rigidbodies keep their physics; all others are frozen so the animator
					// can drive the bones again.
					if( !ftkarrow )
					{
						rbo.isKinematic = true;
					}
				}

				if( m_CurrentDummy.m_EventListener.m_Backpack )
				{
					m_CurrentDummy.m_EventListener.m_Backpack.localPosition = m_CurrentDummy.m_EventListener.m_BackpackPos;
					m_CurrentDummy.m_EventListener.m_Backpack.localRotation = m_CurrentDummy.m_EventListener.m_BackpackRot;
				}

				m_CurrentDummy.RemoveAllProficiencies();

				m_CurrentDummy.m_EventListener.m_Animator.enabled = true;
			}
		}

		// These are set by each case to pick the animator that WaitResurrectAnim polls before the
		// FSM continues.
		bool waitResurrectAnim = false;
		Animator waitAnimator = null;

		switch ( _type )
		{
		case ResurrectionType.Normal:
			SnapToRPC( hl.m_ParentIndex, hl.m_Index, false, true );
			waitResurrectAnim = true;
			// A disabled overworld camera means the fight view is shown, so the revive plays on
			// the combat dummy instead of the overworld avatar.
			if( !OverworldCamera.Instance.m_Camera.enabled )
			{
				if ( m_CurrentDummy.m_EventListener )
				{
					GameLogic.Instance.AnimateDecLife( m_CurrentDummy.m_EventListener.m_TargetChest );
					m_CurrentDummy.PlayAnimRPC( CharacterEventListener.CombatAnimTrigger.Revive );
					m_CurrentDummy.SpawnHudTextRPC( FTKHub.Localized<TextMisc>( "STR_HudRespawn" ), string.Empty, HudTextManager.HudTextID.CombatCommentary, GridEditor.FTK_proficiencyTable.ID.None );

					waitAnimator = m_CurrentDummy.m_EventListener.m_Animator;

					if( waitAnimator )
					{
						bool undoDummyRagDoll = !m_CurrentDummy.m_EventListener.m_Animator.enabled;

						if( undoDummyRagDoll )
						{
							m_CurrentDummy.m_EventListener.UndoRagDoll();
						}

						m_CurrentDummy.m_EventListener.m_Animator.enabled = true;

						// Switching to Combat makes WaitResurrectAnim run the combat revive lerp
						// and reset the dummy for combat.
						_type = ResurrectionType.Combat;
					}
				}
			}
			else
			{
				GameLogic.Instance.AnimateDecLife( hl.transform );	
				SetOverworldAnimRPC( "revive" );
				SpawnHudTextRPC( FTKHub.Localized<TextMisc>( "STR_HudRespawn" ), string.Empty );

				waitAnimator = m_Avatar.m_Animator;
				SetCameraTarget( true );
			}
			// Achievement --------------------
			StatsAchievements.StatsAchievements.TryPlayerAchievementSetAchieved( GridEditor.FTK_achievement.ID.ACH_REVIVE, true );
			break;
		case ResurrectionType.Town:
			MiniHexAirShip carriersAirShip = null;
			List<CharacterOverworld> others = new List<CharacterOverworld>();
			// When the player dies while carried by an airborne airship and no other carried
			// player is still alive, the airship is brought down next to the respawn town. Its
			// passengers are moved onto the same landing hex. With no other passengers,
			// othersNotDead stays 0 and the airship is landed too.
			if( IsInAirShip() && IsInAir() )
			{
				int othersNotDead = 0;
				foreach( CharacterOverworld player in m_HexLand.m_AirPOI.m_CarryingPlayers )
				{
					if( player != this )
					{
						others.Add( player );
						if( !player.m_WaitForRespawn )
						{
							othersNotDead++;
						}
					}
				}
				if( othersNotDead == 0 )
				{
					carriersAirShip = (MiniHexAirShip)m_HexLand.m_AirPOI;
				}
			}

			SnapToRPC( hl.m_ParentIndex, hl.m_Index, false, true );

			if( carriersAirShip )
			{
				HexLand landTarget = null;
				// GetNearEmpty picks the hex the airship lands on. The remaining passengers are
				// snapped to that same hex, not to the respawn hex.
				landTarget = hl.GetNearEmpty();
				carriersAirShip.PlaceAt( landTarget.m_ParentIndex, landTarget.m_Index );
				if( !carriersAirShip.IsOnLand() )
				{
					carriersAirShip.ForceLand();
				}
				foreach( CharacterOverworld other in others )
				{
					other.SnapToRPC( landTarget.m_ParentIndex, landTarget.m_Index, false, true );			
				}
			}
			GameLogic.Instance.AnimateDecLife( hl.transform );
			SetOverworldAnimRPC( "idle" );
			SpawnHudTextRPC( FTKHub.Localized<TextMisc>( "STR_HudRespawn" ), string.Empty );
			SetCameraTarget( false );

			// Town respawn charges the XP penalty.
			m_CharacterStats.UpdateXP( -GetTownRespawnXpPenalty(), false, false );

			if( m_EnteredDungeon )
				SetEnteredDungeon( false );

			break;
		case ResurrectionType.Sanctum:
			// Sanctum revival uses up the character's sanctum: it is broken and removed from the
			// stats before the character is revived.
			GameLogic.Instance.m_SanctumManager.BreakSanctum( m_CharacterStats.m_MySanctumID, true , false );
			m_CharacterStats.RemoveSanctum();
			if ( !OverworldCamera.Instance.m_Camera.enabled )
			{				
				m_CurrentDummy.SpawnHudTextRPC( FTKHub.Localized<TextMisc>( "STR_HudRespawn" ), string.Empty, HudTextManager.HudTextID.CombatCommentary, GridEditor.FTK_proficiencyTable.ID.None );
				m_CurrentDummy.PlayAnimRPC( CharacterEventListener.CombatAnimTrigger.Resurrect );
				m_CurrentDummy.RemoveAllProficiencies();
				waitResurrectAnim = true;
				waitAnimator = m_CurrentDummy.m_EventListener.m_Animator;
			}
			else
			{
				// not in combat
				yield return new WaitForSeconds( 2.5f );

				SnapToRPC( hl.m_ParentIndex, hl.m_Index, false, true );
				SetCameraTarget( true );
				SetOverworldAnimRPC( "resurrect" );
				waitResurrectAnim = true;
				waitAnimator = m_Avatar.m_Animator;
			}
			break;
		case ResurrectionType.Combat:
			SetOverworldAnimRPC( "idle" );
			GameLogic.Instance.AnimateDecLife( m_CurrentDummy.m_EventListener.m_TargetChest );
			m_CurrentDummy.SpawnHudTextRPC( FTKHub.Localized<TextMisc>( "STR_HudRespawn" ), string.Empty, HudTextManager.HudTextID.CombatCommentary, GridEditor.FTK_proficiencyTable.ID.None );
			// A disabled animator is taken as a ragdoll state, which must be undone before the
			// animator is re-enabled and the revive trigger plays.
			bool undoRagDoll = !m_CurrentDummy.m_EventListener.m_Animator.enabled;
			if( undoRagDoll )
			{
				m_CurrentDummy.m_EventListener.UndoRagDoll();
			}
			m_CurrentDummy.m_EventListener.m_Animator.enabled = true;
			m_CurrentDummy.m_TimeToAttack = -0.0001f;
			m_CurrentDummy.m_CharacterOverworld.m_CharacterStats.m_IsInCombat = true;
			m_CurrentDummy.PlayAnimRPC( CharacterEventListener.CombatAnimTrigger.Revive );
			m_CurrentDummy.m_IsAlive = true;
			m_CurrentDummy.RemoveAllProficiencies();
			waitResurrectAnim = true;
			waitAnimator = m_CurrentDummy.m_EventListener.m_Animator;

			// Is A Live
			if( EncounterSessionMC.Instance.IsMasterClient )
			{
				EncounterSessionMC.Instance.m_AllCombtatantsAlive.Add( m_CurrentDummy.FID );
			}
			// Achievement
			StatsAchievements.StatsAchievements.TryPlayerAchievementSetAchieved( GridEditor.FTK_achievement.ID.ACH_REVIVE, true );
			break;
		}

		// Every case heals a difficulty fraction of max health; e.g. MaxHealth 12 and a gain of
		// 0.5 restores 6. Focus is raised by a flat difficulty amount.
		m_CharacterStats.GainSpecificHealth( FTKUtil.RoundToInt( m_CharacterStats.MaxHealth * GameFlow.Instance.GameDifficulty.m_ReviveMaxHealthGain ), true , false );
		m_CharacterStats.UpdateFocusPoints( GameFlow.Instance.GameDifficulty.m_ReviveFocusGain , false );

		// The FSM continues at once only when no case asked to wait for an animation; otherwise
		// WaitResurrectAnim calls Continue.
		if( waitResurrectAnim )
			StartCoroutine( WaitResurrectAnim( _cfsm, waitAnimator, _type ) );
		else
			_cfsm.Continue( null );
	}

	private IEnumerator WaitResurrectAnim( ContinueFSM _cfsm, Animator _anim, ResurrectionType _type )
	{
		// Without an active animator, nothing is waited for and the FSM continues straight away.
		if ( _anim != null && _anim.isActiveAndEnabled )
		{
		
			AnimatorStateInfo info = _anim.GetCurrentAnimatorStateInfo( 0 );

			CombatReviveLerp combatReviveLerp = null;
			if( _type == ResurrectionType.Combat )
			{
				combatReviveLerp = new CombatReviveLerp( m_CurrentDummy );
			}
			
			float lerpTime = VisualParams.Instance.m_CombatReviveLerpTime;
			float startTime = Time.time;

			// Polls layer 0 each frame until the state is named IDLE or Idle. Meanwhile alpha
			// rises from 0 to 1 over the configured revive lerp time and drives the combat lerp if
			// there is one.
			while ( !info.IsName( "IDLE" ) && !info.IsName( "Idle" ) )
			{
				yield return null;

				float alpha = Mathf.Clamp01( ( Time.time - startTime ) / lerpTime );
				info = _anim.GetCurrentAnimatorStateInfo( 0 );

				int dummy = combatReviveLerp == null ? 0 : combatReviveLerp.Lerp( alpha );
			}

			if( _type == ResurrectionType.Combat )
			{
				// After the animation reaches idle, the combat lerp is finished and the dummy is
				// reset for combat before the FSM continues.
				int dummy = combatReviveLerp == null ? 0 : combatReviveLerp.Done();
				
				m_CurrentDummy.ResetForCombat();

			}
		}

		_cfsm.Continue( null );
	}

	[PunRPC]
	///<summary>
	///Teleport to Target Hex Land
	///</summary>
	public void TownTeleport( HexLandID _hl )
	{
        SnapToRPC(_hl.m_BigIndex, _hl.m_SmallIndex, false, true );
		// The penalty is computed from the use count before it is raised, so the first teleport
		// uses a count of zero.
		m_CharacterStats.AugmentAllCharacterStats( GetCurrentTownTeleportPenalty() );
		// The use count is capped at 5, which also caps the exponent in
		// GetCurrentTownTeleportPenalty.
		m_TownTeleportUses = Mathf.Min( m_TownTeleportUses + 1, 5 );
	}

	public float GetCurrentTownTeleportPenalty()
	{
		//returns the current TownTeleport default penalty based on number of uses
		float result = Mathf.Pow( GameLogic.Instance.m_TownTeleportSkillMod*100, m_TownTeleportUses );
		result /= 100;
		return -result;
	}

	[PunRPC]
	public void BeginTurn( bool _isLoadGame )
	{
		//try perform pending lore log notifications
		LorePersistence.Instance.CommitPendingLores();


        // Publishes this character to the global FSM variables, plus each registered variable, so
        // state machines act on the current player.
        m_CharacterStats.SetIsMyTurn(true);
        FTKUtil.SetFSMGlobalGameObject("goOverworld", gameObject);
        FTKUtil.SetFSMGlobalGameObject("Player", gameObject);
        FTKUtil.SetFSMGlobalGameObject("goPlayer", gameObject);
        FTKUtil.SetFSMGlobalObject("compCharacterOverworld", this);

        foreach (RegisterFSMVar ivar in m_FSMVarsGlobal)
        {
            FTKUtil.SetFSMGlobalObject(ivar.m_VariableName, ivar.m_Object);
        }

		// With the diorama kept, interaction is blocked for this turn; otherwise the HUD is
		// unlocked and the turn UI is shown.
		if( !EncounterSessionMC.Instance.m_DoKeepDiorama )
		{
			m_UIPlayMainHud.SetInteraction( true, true );
			m_UIPlayMainHud.SetOtherInteraction( true, true );
            // when the leader is waiting for respawn, and the follower enters the dungeon
            if( IsInDungeon()
				&& GameFlow.Instance.m_DungeonEnterCow
            	&& (GameFlow.Instance.m_DungeonEnterCow.m_WaitForRespawn == false )
				&& GameFlow.Instance.m_DungeonEnterCow )
            {
                GameFlow.Instance.m_DungeonEnterCow.m_UIPlayMainHud.SetTurnUi( true );
            }
            else
            {
                m_UIPlayMainHud.SetTurnUi( true );
	        }    	
	    }
		else
		{
			m_UIPlayMainHud.SetInteraction( false, false );
			m_UIPlayMainHud.SetOtherInteraction( false, false );
		}
		m_UIPlayMainHud.UpdateHud();

		// The transition is started after the HUD changes, so it can wait on the camera without
		// delaying them.
		StartCoroutine( BeginTurnTransition( _isLoadGame ) );

		uiGameTrackerHUD.Instance.SetCurrentPlayerLocationDisplay( this );
        if (GameEventManager.Instance.m_CurrentQuest != null)
            uiGameTrackerHUD.Instance.SetStoryQuestGoals(GameDefinition.Instance.GetGameStage(), -1);
    }

    private IEnumerator BeginTurnTransition( bool _isLoadGame )
	{
		// With the diorama kept, its objects are cleaned up at once and there is no camera wait.
		if( EncounterSessionMC.Instance.m_DoKeepDiorama )
		{
            // Destroy the dummies and CLEAR THE LIST because it is very difficult to get all the reference changed
            FTKHub.Instance.CleanupDioramaObjects(false);
		}
		else
		{
			// wait for overworld camera to exist. clients may not have it active
			while( FTKHub.Instance.m_OverworldCamera.enabled == false )
			{
				yield return null;
			}

		
			bool followCurrentPlayer = true;

			// In spectator mode the camera follows the new player only if the spectator has not
			// broken the follow.
			if( GameFlow.Instance.m_SpectatorMode )
			{
				followCurrentPlayer = ( GameFlow.Instance.m_SpectatorFollowBroken == false );
			}

			if( followCurrentPlayer == true )
			{
				yield return new WaitForSeconds( 0.75f );
			
				SetCameraTarget( true );
			
				// After a 0.75 second pause the camera is aimed at this character, and the
				// coroutine waits until it is within 0.1 of the target.
				CheckCameraToTargetDist checkDist = new CheckCameraToTargetDist( 0.1f );
				while( !checkDist.CloseEnough() )
				{
					yield return null;
				}
			}
			else
			{
				yield return null;
			}
		}

		// Only the owner of the Photon view drives the turn state machine; other clients only
		// update the slot flag and show the action point label.
		if ( m_PhotonView.isMine )
		{
			// On a load, the movement slot counts as already rolled unless an autosave is being
			// resumed. The event depends on dungeon state: a cleared dungeon loads normally, an
			// uncleared one loads in the dungeon, outside a dungeon it is LoadGame or
			// LoadManualSaved.
			if(_isLoadGame)
			{
				FTKUI.Instance.m_MovementSlots.m_HasSlotRolled = true;

				if(m_EnteredDungeon)
				{
					// A cleared dungeon is marked clear locally and through an RPC to every other
					// client before the normal load event is sent.
					if(GameFlow.Instance.m_DungeonEntered.IsDungeonCleared())
					{
                        // Most likely the dungeon is cleared and the host is removed all the other clients will need to know about this
						GameFlow.Instance.m_DungeonEntered.SetClear();
                        GameFlow.Instance.m_DungeonEntered.RPCAllButSelf("SetClear", null);

                        m_TurnEngage.SendEvent( "LoadGame" );
					}
					else
					{
						m_TurnEngage.SendEvent( "LoadGameInDungeon" );
					}
				}
				else if( uiStartGame.Instance.m_IsResumingAutoSave )	
				{
					FTKUI.Instance.m_MovementSlots.m_HasSlotRolled = false;
					m_TurnEngage.SendEvent( "LoadGame" );
				}
				else
					m_TurnEngage.SendEvent( "LoadManualSaved" );
			}
			else
			{
				// A fresh turn clears the rolled flag and sends Activate, except inside a cleared
				// dungeon, which is marked clear everywhere and then sent LoadGame.
				FTKUI.Instance.m_MovementSlots.m_HasSlotRolled = false;

				if(m_EnteredDungeon)
				{
					if(GameFlow.Instance.m_DungeonEntered.IsDungeonCleared())
					{
						// Most likely the dungeon is cleared and the host is removed all the other clients will need to know about this
						GameFlow.Instance.m_DungeonEntered.SetClear();
						GameFlow.Instance.m_DungeonEntered.RPCAllButSelf("SetClear", null);

						m_TurnEngage.SendEvent( "LoadGame" );
					}
					else
						m_TurnEngage.SendEvent("Activate");
				}
				else
					m_TurnEngage.SendEvent( "Activate" );
			}
		}
		else
		{
			// Non-owners reset the rolled flag and set it again only when loading, matching the
			// owner's load case.
			FTKUI.Instance.m_MovementSlots.m_HasSlotRolled = false;

			if(_isLoadGame)
				FTKUI.Instance.m_MovementSlots.m_HasSlotRolled = true;

			uiActionPointLabel.Instance.Show( this );
		}
	}

	public CharacterDummy GetCurrentDummy()
	{
		// Returns a dummy only if it exists and has an event listener, so callers can use the
		// listener directly.
		if ( m_CurrentDummy && m_CurrentDummy.m_EventListener != null )
		{
			return m_CurrentDummy;
		}
		return null;
	}
	
	public CharacterDummy GetCombatDummy()
	{
		// Returns the current dummy only while the stats say the character is in combat, else
		// null.
		if ( m_CharacterStats.m_IsInCombat )
		{
			return m_CurrentDummy;
		}
		return null;
	}

	public void SetIsCombatTurn( bool _toggle )
	{
		m_CharacterStats.m_IsCombatTurn = _toggle;
	}
	
	[PunRPC]
	public void SetInCombat( bool _toggle )
	{
		m_CharacterStats.m_IsInCombat = _toggle;
	}

	[PunRPC]
	public void EndTurn()
    {
        // The turn flag is cleared and the state machine is deactivated before the HUD and open
        // menus are shut.
        m_CharacterStats.m_IsMyTurn = false;

        m_TurnEngage.SendEvent("Deactivate");

        m_UIPlayMainHud.SetInteraction( false, false );
        m_UIPlayMainHud.SetOtherInteraction( false, false );

        m_UIPlayMainHud.SetTurnUi( false );
        m_UIPlayMainHud.UpdateHud();

        uiLocationMenuDisplay.Instance.StartShutdown( _CompleteMethod:null );

        FTKUI.Instance.m_PlayerMiniInventory.CloseMiniInventory();
        FTKUI.Instance.m_PlayerInventory.CloseInventory();

        FTKUI.Instance.m_ItemCardDisplay.Close( uiItemDetail.Mode.ItemDisplay );

        FTKUI.Instance.m_HexStatusOverworld.MouseOff();
    }

    public void ScaleDownPlayer( bool _en )
	{
		// Sends the scale-down to every client including this one.
		RPCAllSelf( "ScaleDownPlayerRPC", _en );
	}

	[PunRPC]
	public void ScaleDownPlayerRPC( bool _en )
	{
		// Enabling only hides the character; disabling restores the navigator's scale to one and
		// shows it again.
		if( _en )
		{
			SetVisible( false );
		}
		else
		{
			m_Navigator.transform.localScale = Vector3.one;
			SetVisible( true );
		}
	}
	
	[PunRPC]
	public void EncounterFinish( bool _leaveMiniEncounter, bool _isDungeon, bool _moveToFleeHex, ContinueFSM _cfsm )
	{		
		// Leaving a mini encounter needs no follow-up unless the player was on a boat before it.
		if ( _leaveMiniEncounter && !m_BoatBeforeEncounter.m_WasOnBoat )
		{
			_cfsm.Continue( null );
			return;
		}

		EncounterFinishAnim finishAnim = EncounterFinishAnim.None;

		// Fleeing moves the character to a random flee hex next to its current hex, then runs the
		// finish sequence with no special animation.
		if( _moveToFleeHex )
		{
			HexLand fleeHex = m_HexLand.GetRandomFleeHex();
			ArrivedOnHexLand( fleeHex );
		}
		else if ( m_BoatBeforeEncounter.m_WasOnBoat )
		{		
			// An attack move that ended on a sea hex hides the player model, since the boat stands
			// in for it.
			if ( m_MovementMode == MovementMode.Attack )
			{		
				if( m_HexLand.m_Type == HexLand.Type.Sea )
				{
					ScaleDownPlayer( true );
				}
			}
			
			//BUG FIX: If the encounter is transient, no need to do anything.
			MiniHexInfo poi = m_HexLand.GetPOI();
			// Mini encounters that are never destroyed or are not destroyed on leave end here with
			// no boat handling.
			if (poi is MiniEncounter)
			{
				MiniEncounter mini = (MiniEncounter)poi;
				if(mini.GetDBEntry().m_NeverDestroy == true || mini.GetDBEntry().m_DestroyOnLeave == false)
				{
					if(_cfsm != null)
						_cfsm.Continue( null );
					return;
				}
			}

			// Assumes the hex the player boarded from still holds a boat POI.
			MiniHexBoat boat = (MiniHexBoat)m_BoatBeforeEncounter.m_WasBoatHex.GetHexLand().m_POI;

			// A boat with no health left counts a shipwreck statistic and scatters everyone
			// aboard.
			if( boat.m_Health <= 0.0f )
			{
				StatsAchievements.StatsAchievements.TryPlayerStatisticAddValue( GridEditor.FTK_statistic.ID.STAT_SHIPWRECKS, 1 );
				
				finishAnim = EncounterFinishAnim.Scatter;
			}
			else if( m_WaitForRespawn )
			{
				// A dead player on water scatters the crew only if everyone in the boat's hex is
				// waiting for respawn; if someone is alive the attack move is finished instead. On
				// land the FSM continues at once.
				bool onWater = m_HexLand.IsWater();
				if(onWater == true)
				{
					bool everyoneIsDead = true;
					foreach(CharacterOverworld cow in boat.m_HexLand.m_PlayersInHex)
					{
						if(cow.m_WaitForRespawn == false)
						{
							everyoneIsDead = false;
							break;
						}
					}

					if(everyoneIsDead == true)
					{
						finishAnim = EncounterFinishAnim.Scatter;
					}
					else
					{
						//BUG FIX: This still needs to happen
						finishAnim = EncounterFinishAnim.FinishMovement;
					}
				}
				else
				{
					//fix being crushed into shore. once dead, move onto that now shoreline and stop there
					if(_cfsm != null)
						_cfsm.Continue( null );
					return;
				}

			}
			else if ( m_MovementMode == MovementMode.Attack ) // finish move
			{
				finishAnim = EncounterFinishAnim.FinishMovement;
			}
			else
			{
				if(_cfsm != null)
					_cfsm.Continue( null );
				return;
			}
		}
		else if( m_WaitForRespawn )
		{
			// Off a boat, death takes priority over finishing an attack move; with neither,
			// finishAnim stays None.
			finishAnim = EncounterFinishAnim.SnapDeath;
		}
		else if ( m_MovementMode == MovementMode.Attack ) // finish move
		{
			finishAnim = EncounterFinishAnim.FinishMovement;
		}

		StartCoroutine( WaitEncounterFinishSeqComplete( _isDungeon, finishAnim, _cfsm ) );
	}

	private IEnumerator WaitEncounterFinishSeqComplete( bool _isDungeon, EncounterFinishAnim _anim, ContinueFSM _cfsm )
	{
		// Resets the camera target shift before any snap or camera move.
		OverworldCamera.Instance.m_RtsCamera.m_TargetShift = 0.0f;

		if( _anim == EncounterFinishAnim.SnapDeath )
		{
			// A dead character is snapped back onto its current hex.
			SnapTo( m_HexLand, true, false );
		}
		
		if( EncounterSessionMC.Instance.m_DoKeepDiorama == false )
		{
			// Waits for the overworld camera unless the diorama is kept, then for any tutorial
			// flasher to clear.
			while( !FTKHub.Instance.m_OverworldCamera.enabled )
			{
				yield return null;
			}
		}	

		while( FTKHelp.FTKTutorial.Instance.m_CurrentFlasher != null )
		{
			yield return null;
		}

		if( _anim == EncounterFinishAnim.Scatter )
		{
			// If every character is dead, nobody is scattered and the FSM just continues.
			if( GameFlow.Instance.AreAllCharacterDead() == true)
			{
				_cfsm.Continue( null );
			}
			else
			{
				ScatterPlayer( _cfsm );
			}
		}
		else if( _anim == EncounterFinishAnim.FinishMovement )
		{
			AttackMoveToFinish( m_BoatBeforeEncounter.m_WasOnBoat, m_BoatBeforeEncounter.m_WasBoatHex, m_BoatBeforeEncounter.m_StartLook, _cfsm );
		}
		else
		{	
			_cfsm.Continue( null );
			// Plain endings also clear the received-item flag for this turn.
			if( m_RecievedItemThisTurn )
			{
				m_RecievedItemThisTurn = false;
			}
		}
	}

	private void ScatterPlayer( ContinueFSM _cfsm )
	{			
		// Sinks the boat the player boarded from on every client, then moves everyone off it once
		// it has sunk.
		MiniHexBoat boat = (MiniHexBoat)m_BoatBeforeEncounter.m_WasBoatHex.GetHexLand().m_POI;
		boat.RPCAllSelf( "BreakShip", null );

		StartCoroutine( ScatterPlayerCoroutine( boat, _cfsm ) );
	}

    
	public void BreakShip()
    {
        // Unlike ScatterPlayer, this uses the boat on the current hex and a ContinueFSM that waits
        // only for this client.
        MiniHexBoat boat = (MiniHexBoat)m_HexLand.m_POI;
        boat.RPCAllSelf("BreakShip", null);

        StartCoroutine(ScatterPlayerCoroutine(boat, new ContinueFSM(ContinueFSM.WaitClients.Self)));
    }


    private IEnumerator ScatterPlayerCoroutine( MiniHexBoat _boat, ContinueFSM _cfsm )
	{
		// Holds until the boat reports it has sunk, so nobody is moved while it is still afloat.
		while ( _boat.m_Sunk == false )
		{
			yield return null;
		}

		// This character comes first; others in the boat's hex are added once each.
		List<CharacterOverworld> players = new List<CharacterOverworld>();
		players.Add( this );
		foreach ( CharacterOverworld otherPlayer in _boat.m_HexLand.m_PlayersInHex )
		{
			if ( !players.Contains( otherPlayer ) )
			{
				players.Add( otherPlayer );
			}
		}

		// Candidates are ordered nearest first, but one is picked at random each try and removed
		// so it is not tried again.
		List<HexLand> possibleLandings = GetPossibleShoreLine( m_HexLand );

		if ( possibleLandings.Count != 0 )
		{
			bool success = false;
			do
			{
				int rndIndex = UnityEngine.Random.Range( 0, possibleLandings.Count );
				HexLand newLoc = possibleLandings[rndIndex];
				possibleLandings.RemoveAt( rndIndex );

				// A landing must have no POI, be travellable and hold no players. The whole group
				// lands on the first such hex, and each owning client resets its player's action.
				// If none qualifies, nobody is moved.
				if ( newLoc.GetPOI() == null && newLoc.CanTravel() && newLoc.m_PlayersInHex.Count == 0 )
				{
					foreach ( CharacterOverworld player in players )
					{
						if( player.m_PhotonView.isMine)
							player.ResetPlayerAction();
						player.SnapTo( newLoc, false, true );
					}
					success = true;
				}
			}
			while ( !success && possibleLandings.Count > 0 );
		}

		// The boat POI is detached on every client after landing, whether or not a shore was
		// found.
		_boat.RPCAllSelf( "DetachPOI", true );

		SetCameraTarget( true );

		ShipWreckMessage( _cfsm );
	}

	private void ShipWreckMessage(ContinueFSM _cfsm)
	{			
		GridEditor.FTK_talkingHead.ID talkHead = GameDefinition.Instance.m_GeneralMessageTalker;
		// Combines the talking head's shipwreck line with an item display for the town teleport
		// item, formatted in italics.
		OnlineText shipWreckText =  new OnlineText( new OnlineText.Data(GridEditor.FTK_talkingHeadDB.Get(talkHead).m_ShipWrecked, false , OnlineText.Data.LocTable.TextMisc ) , new OnlineText.Data(OnlineText.Data.Type.ItemDisplay, GridEditor.FTK_itembase.ID.townTeleport , true , OnlineText.Data.LocTable.TextMisc), OnlineText.FormatType.FormatItalic );
		
		MessageCoordinator.Instance.CoordinateMsg( _cfsm, MessageCoordinator.MessageType.GeneralPortraitMsg, new object[]{ talkHead, shipWreckText }  );
	}

	public static List<HexLand> GetPossibleShoreLine( HexLand _src )
	{
		List<HexLand> allShores = GameLogic.Instance.m_AllShoreHexes;

		// Expects at least one shore hex; the first one's layer is taken as the layer to restore
		// on all of them afterwards.
		int originalLayer = allShores[0].gameObject.layer;
		int shoreLayer = LayerMask.NameToLayer( "shore" );

		// unity cannot sphere cast against colliders with inactive objects
		foreach ( HexLand hex in allShores )
		{
			// Shore hexes are put on the shore layer with colliders enabled only for the casts
			// below, and reverted afterwards.
			hex.gameObject.layer = shoreLayer;
			hex.GetComponent<SphereCollider>().enabled = true;
		}

		Ray ray = new Ray( _src.transform.position, Vector3.forward );
		int checks = 32;
		// 32 casts spaced 11.25 degrees apart around the vertical axis, each a sphere of radius
		// 0.8 reaching 200 units along the ground plane.
		float angle = 360.0f / checks;
		List<RaycastHit?> allHits = new List<RaycastHit?>();

		for ( int i = 0; i < checks; i++ )
		{
			ray.direction = Quaternion.Euler( 0.0f, angle * i, 0.0f ) * Vector3.forward;

			RaycastHit[] hits = Physics.SphereCastAll( ray, 0.8f, 200.0f, 1 << shoreLayer );

			// find the closest of multiple possible collisions
			float minDist = float.MaxValue;
			RaycastHit? hit = null;
			// Only the closest shore hit in each direction is kept, so one direction gives at most
			// one candidate.
			if( hits.Length > 0 )
			{
				foreach( RaycastHit possibleHit in hits )
				{
					if( possibleHit.distance < minDist )
					{
						minDist = possibleHit.distance;
						hit = possibleHit;
					}
				}
			}

			// if a land mass actually existed in that direction, count will be non zero
			if ( hit.HasValue )
			{
				allHits.Add( hit );
			}
		}

		foreach ( HexLand hex in allShores )
		{
			hex.gameObject.layer = originalLayer;
			hex.GetComponent<SphereCollider>().enabled = false;
		}

		List<HexLand> results = new List<HexLand>( allHits.Count );
		// Results are sorted by hit distance, nearest first. The same hex can appear more than
		// once if several rays reach it first, and each hit collider is expected to carry a
		// HexLand.
		allHits.Sort( ( RaycastHit? x, RaycastHit? y ) => { return x.Value.distance.CompareTo( y.Value.distance ); } );
		foreach ( RaycastHit? hit in allHits )
		{
			results.Add( hit.Value.collider.GetComponent<HexLand>() );
		}

		return results;
	}
}
