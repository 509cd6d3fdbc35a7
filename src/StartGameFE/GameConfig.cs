/*
 * Runs a game setup screen where the player picks a game definition, game mode, difficulty, region
 * and online room settings, then starts a new game or resumes a saved one. Show builds the
 * definition buttons, fills the mode, difficulty and region dropdowns and wires controller
 * navigation. The change handlers save each choice to PlayerPrefs under keys prefixed with the
 * definition name held in uiStartGame.Instance.m_GameDefName, so settings are kept per definition.
 * OnStartGame branches on the chosen mode: it makes an offline room, loads a save, connects to the
 * server, or creates a Photon room whose custom properties are listed for the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace StartGameFE
{
	public class GameConfig : uiScreen
	{
		public Transform m_GameDefRoot;
		public GameDefButton m_GameDefButtonPrefab;

		/// <summary>
		/// Built on the first Show and reused afterwards; its order matches the priority-sorted
		/// name list, so an index from that list selects the matching button.
		/// </summary>
		[NonSerialized]
		public List<GameDefButton> m_GameDefButtons = new List<GameDefButton>();

		/// <summary>
		/// Set after the first Show, so later calls only toggle button interactability instead of
		/// creating a second set of buttons.
		/// </summary>
		[NonSerialized]
		private bool m_Initialized;

		[NonSerialized]
		public GameDifficulty.DifficultyType m_CurrentDifficultyType;

		/// <summary>
		/// Modes supported by the current definition, set by RefreshGameType. The m_GameType
		/// dropdown index is used as an index into this array, so it must be filled before
		/// OnChangeValueGameType or OnStartGame reads it.
		/// </summary>
		private GameLogic.GameMode[] m_GameModes;

		/// <summary>
		/// When true, definition buttons, difficulty and house rules are locked, the create button
		/// reads as load, and difficulty rules are not reapplied.
		/// </summary>
		[NonSerialized]
		public bool m_IsResume;

		/// <summary>
		/// One trophy slot per difficulty statistic: the back is shown for each statistic that has
		/// a slot, and the crown only when that statistic is above zero.
		/// </summary>
		[Serializable]
		public class Trophy
		{
			public Transform m_Back;
			public Transform m_Crown;
		}

		public Trophy[] m_Trophies;
		public Transform m_DungeonTrophyRoot;
		public Text m_DungeonTrophyText;
		public Dropdown m_GameType;
		public Dropdown m_Difficulty;
		public Button m_CreateGame;
		public Text m_CreateGameText;
		public Button m_BackButton;
		public Button m_HouseRuleButton;
		public FTKInputFieldSelectable m_RoomMessage;
		public FTKInputFieldSelectable m_Password;
		public Dropdown m_Region;
		public GameObject m_RegionRoot;
		public CanvasGroup m_CanvasGroup;
		public Text m_ErrorText;
		public Text m_InfoText;
		public RawImage m_ResumeScreen;
		public Text m_GameDefTitleText;
		public Text m_GameDefInfo1Text;
		public Text m_GameDefInfo2Text;
		public Text m_GameDiffTitleText;
		public Text m_GameDiffDescriptionText;
		public Text m_GameDiffDynamicText;
		public Text m_CurrentGameDefText;
		public Image m_CurrentGameDefImage;

		public override void Show()
		{
			base.Show();
			m_ErrorText.text = string.Empty;
			m_CanvasGroup.interactable = true;
			// Routes the cancel input to OnBack, so it acts like the back button.
			m_Cancel = OnBack;
			List<string> gameDefNames = new List<string>();
			foreach (KeyValuePair<string, GameDefinition> gameDefinition in GameDefManager.Instance.m_GameDefinitions)
			{
				if (!gameDefinition.Value.IsTutorial())
				{
					gameDefNames.Add(gameDefinition.Value.name);
				}
			}
			// Sorts ascending by m_SelectionPriority. The comparer looks each name up as a
			// dictionary key, so each definition's name must match its key in m_GameDefinitions.
			gameDefNames.Sort((string x, string y) => GameDefManager.Instance.m_GameDefinitions[x].m_SelectionPriority.CompareTo(GameDefManager.Instance.m_GameDefinitions[y].m_SelectionPriority));
			string gameDefName = PlayerPrefs.GetString("GameDef", GameDefManager.Instance.m_FirstGameDef);
			// The stored name, or m_FirstGameDef when nothing is stored, must be a non-tutorial
			// definition in the list, because FillGameDefButtons uses this result directly as an
			// index.
			int selected = gameDefNames.IndexOf(gameDefName);
			// Buttons are created only when m_Initialized is still false, and in resume mode they
			// are made non-interactable so the saved game's definition can't be changed.
			FillGameDefButtons(m_Initialized, m_GameDefButtons, m_GameDefRoot, gameDefNames, m_GameDefButtonPrefab, selected, !m_IsResume);
			RefreshGameType();
			m_Initialized = true;
			uiStartGame.Instance.m_GameDefName = gameDefName;
			RefreshDiffDD();
			m_Difficulty.interactable = !m_IsResume;
			// Options are added in m_RegionListOrder order; OnChangeValueRegion maps a dropdown
			// index back through the same list, so both must use the same order.
			m_Region.options.Clear();
			RegionCodeLookup regionCodeLookup = uiStartGame.Instance.m_RegionCodeLookup;
			foreach (CloudRegionCode code in regionCodeLookup.m_RegionListOrder)
			{
				m_Region.options.Add(new Dropdown.OptionData(regionCodeLookup.GetPhotonRegionString(code)));
			}
			m_Region.value = regionCodeLookup.GetDisplayIndex(PhotonHandler.BestRegionCodeInPreferences);
			if (m_IsResume)
			{
				// A resumed game keeps its stored player count, clamped to 1..gMaxPlayers. For
				// example, if gMaxPlayers were 4, a stored 0 becomes 1 and a stored 6 becomes 4.
				uiStartGame.Instance.m_ActualMaxCharCount = Mathf.Clamp(GetPrefsInt("PlayerCount", GameFlowMC.gMaxPlayers), 1, GameFlowMC.gMaxPlayers);
				m_CreateGameText.text = FTKHub.Localized<Google2u.TextMenu>("STR_buttonLoadGame");
				m_HouseRuleButton.interactable = false;
			}
			else
			{
				uiStartGame.Instance.m_ActualMaxCharCount = GameFlowMC.gMaxPlayers;
				m_CreateGameText.text = FTKHub.Localized<Google2u.TextMenu>("STR_buttonCreateGame");
				// House rules are disabled for endless dungeon definitions. OnChangeValueGameDef
				// at the end of Show sets this again for the selected definition.
				if (GameDefinition.Instance.m_ModeType == GameDefinition.ModeType.EndlessDungeon)
				{
					m_HouseRuleButton.interactable = false;
				}
				else
				{
					m_HouseRuleButton.interactable = true;
				}
			}
			// Reapplies the whole selection with the final name, which refreshes game type,
			// difficulty and navigation in a fixed order.
			OnChangeValueGameDef(gameDefName);
			UpdateNav();
		}

		/// <summary>
		/// On the first call, the prefab object itself becomes the first button and clones are made
		/// under _root for the rest. Each new button is chained for up/down navigation below the
		/// previous one. Later calls only set interactability. The selected button gets focus only
		/// when interactable, but its OnClick always runs so the selection is applied even in
		/// resume mode.
		/// </summary>
		private static void FillGameDefButtons(bool _isInitialized, List<GameDefButton> _gameDefButtons, Transform _root, List<string> _gdefs, GameDefButton _prefab, int _selected, bool _interactable)
		{
			if (!_isInitialized)
			{
				_gameDefButtons.Clear();
				GameDefButton prefab = _prefab;
				Transform previous = null;
				foreach (string g in _gdefs)
				{
					if (prefab == null)
					{
						prefab = UnityEngine.Object.Instantiate(_prefab, _root);
					}
					_gameDefButtons.Add(prefab);
					prefab.m_GameDefName = g;
					prefab.m_GameDefNameText.text = GameDefManager.Instance.m_GameDefinitions[g].GetDisplayName();
					prefab.m_UnitySelectable.interactable = _interactable;
					uiItemIcon.SetNavigatePairUpDown(previous, prefab.transform);
					previous = prefab.transform;
					// Clearing the reference makes the next name instantiate a new clone instead
					// of reusing the same object.
					prefab = null;
				}
			}
			else
			{
				foreach (GameDefButton gameDefButton in _gameDefButtons)
				{
					gameDefButton.m_UnitySelectable.interactable = _interactable;
				}
			}
			if (_interactable)
			{
				_gameDefButtons[_selected].Select();
			}
			_gameDefButtons[_selected].OnClick();
		}

		/// <summary>
		/// Builds the vertical navigation chain: definition buttons, difficulty, game type if
		/// enabled, room message in multiplayer, region and house rules, then Back and Create. In
		/// resume mode the chain starts at game type or room message, because the buttons and
		/// difficulty are locked.
		/// </summary>
		public void UpdateNav()
		{
			bool isMultiplayer = GameLogic.Instance.m_GameMode == GameLogic.GameMode.Multiplayer;
			if (!m_IsResume)
			{
				if (m_GameDefButtons.Count > 0)
				{
					uiItemIcon.SetNavigatePairUpDown(m_GameDefButtons[m_GameDefButtons.Count - 1].transform, m_Difficulty.transform);
				}
				else
				{
					uiItemIcon.SetNavigatePairUpDown(null, m_Difficulty.transform);
				}
				// Stays null in single-player modes when game type is locked, so Back and Create
				// get no upward neighbour.
				Transform lastSetting = null;
				if (isMultiplayer)
				{
					// Game type is locked while connected to the server, so it is skipped in the
					// chain.
					if (m_GameType.interactable)
					{
						uiItemIcon.SetNavigatePairUpDown(m_Difficulty.transform, m_GameType.transform);
						uiItemIcon.SetNavigatePairUpDown(m_GameType.transform, m_RoomMessage.m_TextButton.transform);
					}
					else
					{
						uiItemIcon.SetNavigatePairUpDown(m_Difficulty.transform, m_RoomMessage.m_TextButton.transform);
					}
					if (m_HouseRuleButton.interactable)
					{
						uiItemIcon.SetNavigatePairUpDown(m_Region.transform, m_HouseRuleButton.transform);
						lastSetting = m_HouseRuleButton.transform;
					}
					else
					{
						lastSetting = m_Region.transform;
					}
				}
				else if (m_GameType.interactable)
				{
					uiItemIcon.SetNavigatePairUpDown(m_Difficulty.transform, m_GameType.transform);
					if (m_HouseRuleButton.interactable)
					{
						uiItemIcon.SetNavigatePairUpDown(m_GameType.transform, m_HouseRuleButton.transform);
						lastSetting = m_HouseRuleButton.transform;
					}
					else
					{
						lastSetting = m_GameType.transform;
					}
				}
				uiItemIcon.SetNavigatePairUpDown(lastSetting, m_BackButton.transform);
				uiItemIcon.SetNavigatePairUpDown(lastSetting, m_CreateGame.transform);
			}
			else if (isMultiplayer)
			{
				if (m_GameType.interactable)
				{
					uiItemIcon.SetNavigatePairUpDown(null, m_GameType.transform);
					uiItemIcon.SetNavigatePairUpDown(m_GameType.transform, m_RoomMessage.m_TextButton.transform);
				}
				else
				{
					uiItemIcon.SetNavigatePairUpDown(null, m_RoomMessage.m_TextButton.transform);
				}
				uiItemIcon.SetNavigatePairUpDown(m_Region.transform, m_BackButton.transform);
				uiItemIcon.SetNavigatePairUpDown(m_Region.transform, m_CreateGame.transform);
			}
			else if (m_GameType.interactable)
			{
				uiItemIcon.SetNavigatePairUpDown(null, m_GameType.transform);
				uiItemIcon.SetNavigatePairUpDown(m_GameType.transform, m_BackButton.transform);
				uiItemIcon.SetNavigatePairUpDown(m_GameType.transform, m_CreateGame.transform);
			}
		}

		/// <summary>
		/// Keys have the form name:prefID. For example, a definition named X with id GameDiff is
		/// stored as X:GameDiff, so each definition keeps its own settings.
		/// </summary>
		private void SetPrefsInt(string _prefID, int _i)
		{
			PlayerPrefs.SetInt(uiStartGame.Instance.m_GameDefName + ":" + _prefID, _i);
		}

		private int GetPrefsInt(string _prefID, int _default)
		{
			return PlayerPrefs.GetInt(uiStartGame.Instance.m_GameDefName + ":" + _prefID, _default);
		}

		private void SetPrefsString(string _prefID, string _s)
		{
			PlayerPrefs.SetString(uiStartGame.Instance.m_GameDefName + ":" + _prefID, _s);
		}

		private string GetPrefsString(string _prefID, string _default)
		{
			return PlayerPrefs.GetString(uiStartGame.Instance.m_GameDefName + ":" + _prefID, _default);
		}

		public void OnChangeValueGameType(int _v)
		{
			// While connected, RefreshGameType forces Multiplayer; skipping the save here keeps
			// that forced mode from replacing the player's stored choice.
			if (!uiStartGame.Instance.IsPhotonServerConnected)
			{
				SetPrefsInt("GameType", (int)m_GameModes[_v]);
			}
			GameLogic.Instance.m_GameMode = m_GameModes[_v];
			bool isMultiplayer = GameLogic.Instance.m_GameMode == GameLogic.GameMode.Multiplayer;
			m_RoomMessage.transform.parent.gameObject.SetActive(isMultiplayer);
			// The default room name is Game plus a four-digit random number. For example,
			// Random.value 0.0421 gives 42.1, truncated to 42, giving Game0042.
			m_RoomMessage.text = GetPrefsString("RoomMsg", $"Game{(int)(UnityEngine.Random.value * 1000f):D4}");
			m_Password.transform.parent.gameObject.SetActive(isMultiplayer);
			m_Password.text = GetPrefsString("CreateRoomPW", string.Empty);
			// Room message, password and region rows are shown only in multiplayer.
			m_RegionRoot.transform.parent.gameObject.SetActive(isMultiplayer);
			// Selectables and navigation are rebuilt after rows appear or disappear, because
			// UpdateNav links depend on which rows are visible.
			UpdateSelectables();
			UpdateNav();
		}

		public void OnChangeValueGameDef(string _gameDefName)
		{
			GameDefinition gameDefinition = GameDefManager.Instance.m_GameDefinitions[_gameDefName];
			uiStartGame.Instance.m_GameDefName = gameDefinition.name;
			// This global key is what Show reads to preselect a definition next time.
			PlayerPrefs.SetString("GameDef", gameDefinition.name);
			m_GameDefTitleText.text = gameDefinition.GetDisplayName();
			m_GameDefInfo1Text.text = gameDefinition.GetDisplayInfoText();
			m_GameDefInfo2Text.text = string.Empty;
			m_CurrentGameDefText.text = gameDefinition.GetDisplayName();
			m_CurrentGameDefImage.sprite = gameDefinition.m_AttractImage;
			if (!m_IsResume)
			{
				GameDifficulty.DifficultyType diffType = GameDifficulty.ConvertDiffType(GetPrefsInt("GameDiff", 0));
				// If the stored difficulty isn't offered, the first key in enumeration order is
				// used and saved, so later reads of GameDiff agree with it.
				if (!GameDefinition.Instance.m_GameDifficulties.ContainsKey(diffType))
				{
					foreach (GameDifficulty.DifficultyType key in GameDefinition.Instance.m_GameDifficulties.Keys)
					{
						diffType = key;
						SetPrefsInt("GameDiff", (int)key);
						break;
					}
				}
				// Difficulty and rules are applied only for new games; a resumed game keeps its
				// saved settings.
				GameFlow.Instance.SetGameModeDifficulty(diffType);
				GameFlow.Instance.SetRulesFromGameDifficulty(diffType);
				if (GameDefinition.Instance.m_ModeType == GameDefinition.ModeType.EndlessDungeon)
				{
					m_HouseRuleButton.interactable = false;
				}
				else
				{
					m_HouseRuleButton.interactable = true;
				}
			}
			// The order matters: RefreshGameType sets the mode and the game type dropdown state,
			// RefreshDiffDD fills difficulty, and UpdateNav links whatever is now interactable.
			RefreshGameType();
			RefreshDiffDD();
			UpdateNav();
		}

		/// <summary>
		/// Hides all trophies, settles on a valid stored difficulty with the same fallback as
		/// OnChangeValueGameDef, fills the difficulty dropdown, and then shows either the endless
		/// dungeon room record or the per-difficulty crowns.
		/// </summary>
		private void RefreshDiffDD()
		{
			foreach (Trophy trophy in m_Trophies)
			{
				trophy.m_Back.gameObject.SetActive(false);
				trophy.m_Crown.gameObject.SetActive(false);
			}
			m_DungeonTrophyRoot.gameObject.SetActive(false);
			GameDifficulty.DifficultyType diffType = GameDifficulty.ConvertDiffType(GetPrefsInt("GameDiff", 0));
			if (!GameDefinition.Instance.m_GameDifficulties.ContainsKey(diffType))
			{
				foreach (GameDifficulty.DifficultyType key in GameDefinition.Instance.m_GameDifficulties.Keys)
				{
					diffType = key;
					SetPrefsInt("GameDiff", (int)key);
					break;
				}
			}
			string[] difficultyNames = new string[GameDefinition.Instance.m_GameDifficulties.Keys.Count];
			int nameCount = 0;
			// Display names follow dictionary enumeration order; the dropdown's selected index
			// comes from GetIndexByDiff.
			foreach (KeyValuePair<GameDifficulty.DifficultyType, GameDifficulty> gameDifficulty in GameDefinition.Instance.m_GameDifficulties)
			{
				difficultyNames[nameCount++] = gameDifficulty.Value.GetDisplayName();
			}
			int index = GameDefinition.Instance.GetIndexByDiff(diffType);
			FTKUtil.FillDropdown(m_Difficulty, difficultyNames, FTKLocalizationUI.TableName.None, index);
			if (!m_IsResume)
			{
				GameFlow.Instance.SetRulesFromGameDifficulty(diffType);
			}
			if (GameDefinition.Instance.m_ModeType == GameDefinition.ModeType.EndlessDungeon)
			{
				m_DungeonTrophyRoot.gameObject.SetActive(true);
				int rooms = 0;
				// A missing statistic value is shown as 0.
				int? roomCount = StatsAchievements.StatsAchievements.GetPlayerStatistic(GridEditor.FTK_statistic.ID.STAT_CELLAR_ROOM_COUNT).Value;
				if (roomCount.HasValue)
				{
					rooms = roomCount.Value;
				}
				m_DungeonTrophyText.text = rooms.ToString();
			}
			else
			{
				for (int i = 0; i < GameDefinition.Instance.m_DifficultyStat.Count; i++)
				{
					// Statistics beyond the number of trophy slots get no display.
					if (i < m_Trophies.Length)
					{
						m_Trophies[i].m_Back.gameObject.SetActive(true);
						bool crowned = false;
						if (i < GameDefinition.Instance.m_DifficultyStat.Count)
						{
							GridEditor.FTK_statistic.ID statistic = GridEditor.FTK_statistic.GetEnum(GameDefinition.Instance.m_DifficultyStat[i]);
							IOSQL.sPlayerStatistic playerStatistic = StatsAchievements.StatsAchievements.GetPlayerStatistic(statistic);
							int? value = playerStatistic.Value;
							// A crown needs a recorded value above zero; a missing value counts as
							// not crowned.
							crowned = value.HasValue && value.GetValueOrDefault() > 0;
						}
						m_Trophies[i].m_Crown.gameObject.SetActive(crowned);
					}
				}
			}
			// Runs last because RefreshDiff reads m_Difficulty.value, which must already hold the
			// dropdown set above.
			RefreshDiff();
		}

		/// <summary>
		/// Reads the difficulty from the dropdown index and formats its title, description and
		/// dynamic text from GameFlow's current rules, so the rules should be set before calling
		/// this.
		/// </summary>
		public void RefreshDiff()
		{
			GameDifficulty.DifficultyType diffTypeByIndex = GameDefinition.Instance.GetDiffTypeByIndex(m_Difficulty.value);
			GameDifficulty gameDifficulty = GameDefinition.Instance.m_GameDifficulties[diffTypeByIndex];
			m_GameDiffTitleText.text = gameDifficulty.GetDisplayName(GameFlow.Instance.m_Rules);
			m_GameDiffDescriptionText.text = gameDifficulty.GetDiffDescription(diffTypeByIndex, GameFlow.Instance.m_Rules);
			m_GameDiffDynamicText.text = gameDifficulty.GetDynamicDifficultyText(GameFlow.Instance.m_Rules);
		}

		public void RefreshGameType()
		{
			// The stored mode defaults to 0. If the stored mode is not supported, selected stays 0
			// and the first supported mode is used.
			GameLogic.GameMode gameMode = (GameLogic.GameMode)GetPrefsInt("GameType", 0);
			if (uiStartGame.Instance.IsPhotonServerConnected)
			{
				gameMode = GameLogic.GameMode.Multiplayer;
			}
			// While connected, the mode is forced to Multiplayer and the dropdown is locked.
			m_GameType.interactable = !uiStartGame.Instance.IsPhotonServerConnected;
			m_GameModes = GameDefinition.Instance.GetSupportedGameMode();
			string[] supportedGameModeString = GameDefinition.GetSupportedGameModeString(m_GameModes);
			int selected = 0;
			for (int i = 0; i < m_GameModes.Length; i++)
			{
				if (gameMode == m_GameModes[i])
				{
					selected = i;
				}
			}
			// Applies the mode, shows or hides the multiplayer rows, and refreshes navigation
			// before the dropdown is filled with the same index.
			OnChangeValueGameType(selected);
			FTKUtil.FillDropdown(m_GameType, supportedGameModeString, FTKLocalizationUI.TableName.None, selected);
		}

		public void OnChangeValueDiff(int _v)
		{
			// Ignores _v and reads m_Difficulty.value; the choice is saved even in resume mode,
			// but rules are applied only for new games.
			GameDifficulty.DifficultyType diffTypeByIndex = GameDefinition.Instance.GetDiffTypeByIndex(m_Difficulty.value);
			SetPrefsInt("GameDiff", (int)diffTypeByIndex);
			if (!m_IsResume)
			{
				GameFlow.Instance.SetGameModeDifficulty(diffTypeByIndex);
				GameFlow.Instance.SetRulesFromGameDifficulty(diffTypeByIndex);
			}
			RefreshDiff();
		}

		public void OnChangeValueRegion(int _v)
		{
			// The dropdown index maps into m_RegionListOrder, matching the order used to fill it
			// in Show.
			PhotonHandler.BestRegionCodeInPreferences = uiStartGame.Instance.m_RegionCodeLookup.m_RegionListOrder[_v];
		}

		public void OnStartGame()
		{
			if (!m_IsResume)
			{
				// A new game clears any resume file name, so later steps don't treat it as a load.
				uiStartGame.Instance.m_ResumeFilename = string.Empty;
			}
			GameDifficulty.DifficultyType diffTypeByIndex = GameDefinition.Instance.GetDiffTypeByIndex(m_Difficulty.value);
			GameFlow.Instance.SetGameModeDifficulty(diffTypeByIndex);
			GameLogic.Instance.m_GameMode = m_GameModes[m_GameType.value];
			// Single and local multiplayer either connect to the default server when online single
			// player is on, load the save when resuming, or drop any server connection and create
			// an offline room.
			if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.SinglePlayer)
			{
				if (uiStartGame.Instance.m_UseOnlineSinglePlayer)
				{
					uiStartGame.Instance.ConnectToDefaultServer();
				}
				else if (m_IsResume)
				{
					GameSerialize.GameInfo gameInfo = GameSerialize.GetGameInfo(uiStartGame.Instance.m_ResumeFilename);
					if (gameInfo != null)
					{
						ResumeBrowser.RunInfo ri = new ResumeBrowser.RunInfo(uiStartGame.Instance.m_ResumeFilename, gameInfo);
						uiStartGame.Instance.OnResumeGame(ri);
					}
				}
				else
				{
					if (uiStartGame.Instance.IsPhotonServerConnected)
					{
						PhotonNetwork.Disconnect();
					}
					GameLogic.Instance.CreateOfflineRoom("OfflineSinglePlayer");
				}
			}
			else if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.LocalMultiplayer)
			{
				if (uiStartGame.Instance.m_UseOnlineSinglePlayer)
				{
					uiStartGame.Instance.ConnectToDefaultServer();
				}
				else if (m_IsResume)
				{
					GameSerialize.GameInfo gameInfo = GameSerialize.GetGameInfo(uiStartGame.Instance.m_ResumeFilename);
					if (gameInfo != null)
					{
						ResumeBrowser.RunInfo ri = new ResumeBrowser.RunInfo(uiStartGame.Instance.m_ResumeFilename, gameInfo);
						uiStartGame.Instance.OnResumeGame(ri);
					}
				}
				else
				{
					if (uiStartGame.Instance.IsPhotonServerConnected)
					{
						PhotonNetwork.Disconnect();
					}
					GameLogic.Instance.CreateOfflineRoom("OfflineMultiPlayer");
				}
			}
			else
			{
				// Online play locks the screen while a room is created, a save is loaded, or a
				// connection is made.
				m_CanvasGroup.interactable = false;
				if (m_IsResume)
				{
					GameSerialize.GameInfo gameInfo = GameSerialize.GetGameInfo(uiStartGame.Instance.m_ResumeFilename);
					if (gameInfo != null)
					{
						ResumeBrowser.RunInfo ri = new ResumeBrowser.RunInfo(uiStartGame.Instance.m_ResumeFilename, gameInfo);
						uiStartGame.Instance.OnResumeGame(ri);
					}
				}
				else if (uiStartGame.Instance.IsPhotonServerConnected)
				{
					// When already connected, a room is created right away; otherwise the code
					// connects to the default server first.
					CreateGame(false);
				}
				else
				{
					uiStartGame.Instance.ConnectToDefaultServer();
				}
			}
		}

		public void OnBack()
		{
			// Input is closed before the FSM gets the Back event.
			FTKInput.Instance.Close(this);
			uiStartGame.Instance.m_FSM.SendEvent("Back");
		}

		/// <summary>
		/// Disables this screen's input and component while the house rule screen is open.
		/// </summary>
		public void OnHouseRule()
		{
			m_CanvasGroup.interactable = false;
			base.enabled = false;
			uiStartGame.Instance.m_HouseRule.Show();
		}

		public void CreateGame(bool _isResume)
		{
			// The room message is read before input is closed, then it is saved with the password,
			// and the hidden flag is reset to 0.
			string roomMessage = m_RoomMessage.text;
			FTKInput.Instance.Close(this);
			SetPrefsString("RoomMsg", roomMessage);
			SetPrefsString("CreateRoomPW", m_Password.text);
			SetPrefsInt("CreateRoomHidden", 0);
			// For a resume, the room takes the difficulty and time of day from the save's info; if
			// that info can't be read, no room is created.
			if (_isResume)
			{
				string resumeFilename = uiStartGame.Instance.GetResumeFilename();
				GameSerialize.GameInfo gameInfo = GameSerialize.GetGameInfo(resumeFilename);
				if (gameInfo != null)
				{
					CreateOnlineRoom(_isResume, roomMessage, false, m_Password.text, gameInfo.m_DiffType, gameInfo.m_TOD);
				}
			}
			else
			{
				CreateOnlineRoom();
			}
		}

		/// <summary>
		/// Uses the stored password and hidden flag with the current room message and the
		/// difficulty in GameFlow.
		/// </summary>
		public void CreateOnlineRoom()
		{
			string password = GetPrefsString("CreateRoomPW", string.Empty);
			bool isHidden = GetPrefsInt("CreateRoomHidden", 0) == 1;
			CreateOnlineRoom(false, m_RoomMessage.text, isHidden, password, GameFlow.Instance.m_GameDifficultyType);
		}

		/// <summary>
		/// When resuming, this registers the save file, difficulty and time of day with uiStartGame
		/// before creating the room. The password property comes from the m_Password field.
		/// MaxPlayers is the actual max character count cast to a byte. An empty room name lets
		/// Photon generate one.
		/// </summary>
		public void CreateOnlineRoom(bool _isResume, string _roomMsg, bool _isHidden, string _pw, GameDifficulty.DifficultyType _diff, TimeOfDayProperties.TimeOfDay _resumeTOD = TimeOfDayProperties.TimeOfDay.Dawn)
		{
			if (_isResume)
			{
				string resumeFilename = uiStartGame.Instance.GetResumeFilename();
				uiStartGame.Instance.SetLoadGame(resumeFilename, _diff, _resumeTOD);
			}
			RoomOptions roomOptions = new RoomOptions();
			roomOptions.MaxPlayers = (byte)uiStartGame.Instance.m_ActualMaxCharCount;
			roomOptions.IsVisible = !_isHidden;
			roomOptions.IsOpen = true;
			// With this false, a leaving player's cached events stay in the room.
			roomOptions.CleanupCacheOnLeave = false;
			roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
			if (!string.IsNullOrEmpty(m_Password.text))
			{
				roomOptions.CustomRoomProperties["pw"] = m_Password.text;
			}
			roomOptions.CustomRoomProperties["ver"] = FTKVersion.Instance.GetVersion();
			roomOptions.CustomRoomProperties["creator"] = GameStart.Instance.GetUserName();
			// diff is always the fixed string Normal; the real difficulty goes in diff2.
			roomOptions.CustomRoomProperties["diff"] = "Normal";
			roomOptions.CustomRoomProperties["diff2"] = _diff.ToString();
			roomOptions.CustomRoomProperties["dev"] = FTKVersion.Instance.m_IsDevelopment;
			roomOptions.CustomRoomProperties["roomid"] = _roomMsg;
			roomOptions.CustomRoomProperties["gamedef"] = uiStartGame.Instance.m_GameDefName;
			roomOptions.CustomRoomProperties["maxplayer"] = uiStartGame.Instance.m_ActualMaxCharCount;
			// The rules write their parameters into the same hashtable, next to the fixed keys.
			GameFlow.Instance.m_Rules.SetHashTable(roomOptions.CustomRoomProperties);
			string[] lobbyKeys = new string[] { "pw", "creator", "diff", "diff2", "dev", "ver", "roomid", "gamedef", "maxplayer" };
			// Fixed lobby keys plus one entry per rule parameter. For example, 9 fixed keys and 4
			// parameters give 13 lobby properties, with parameters named by their enum ToString.
			string[] lobbyProperties = new string[lobbyKeys.Length + GameFlow.Instance.m_Rules.m_Params.Keys.Count];
			lobbyKeys.CopyTo(lobbyProperties, 0);
			int next = lobbyKeys.Length;
			foreach (GridEditor.FTK_gameParams.ID key in GameFlow.Instance.m_Rules.m_Params.Keys)
			{
				lobbyProperties[next++] = key.ToString();
			}
			roomOptions.CustomRoomPropertiesForLobby = lobbyProperties;
			PhotonNetwork.CreateRoom(string.Empty, roomOptions);
		}
	}
}
