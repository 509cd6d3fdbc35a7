/*
 * Builds the whole title scene in code, in an order where later steps read singletons made by
 * earlier ones. First come the manager objects and FTKUI, then the world (hex art, overworld
 * camera, player prefab), the location menus and shop, and the dialog. After those come the main
 * camera with its shake levels and capture, the select-screen diorama, time of day, the start-game
 * UI, hazards, encounter menus and the prefab library. Helpers make child nodes with Child, park
 * templates under inactive holders with Hide and hook buttons with Wire. Build registers Reload as
 * build scene 0, so loading that scene again rebuilds everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StartGameFE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The title scene, built in code as the saved scene would hold it.
/// </summary>
public static class TitleScene
{
    public static void Build(bool _capture = false)
    {
        // Both statics are reset on every build. Reload saves them first and puts them back
        // afterwards.
        uiStartGame.gIsFirstTime = true;
        uiStartGame.m_CloudCallbackResponse = null;
        // Scene 0 is tied to Reload with the same capture flag, so a reload keeps capturing if
        // this run did.
        UnityEngine.SceneManagement.SceneManager.SetBuildScene(0, () => Reload(_capture));
        // Each listed type gets its own object named after the type. Later steps reach these
        // through their Instance properties; for example, LocationScene reads
        // uiLocationMenuDisplay.Instance.
        foreach (Type manager in new[] { typeof(uiOptionsMenu), typeof(CameraCutManager), typeof(TableManager), typeof(FTKInput), typeof(FTKVersion),
            typeof(GameCheat), typeof(AudioManager), typeof(MessageCoordinator), typeof(GameStart), typeof(FTKHub),
            typeof(GameLogic), typeof(GameFlow), typeof(GameFlowMC), typeof(LorePersistence), typeof(VisualParams),
            typeof(HexGenerator), typeof(EncounterSession), typeof(EncounterSessionMC), typeof(uiGameTrackerHUD), typeof(GameEventManager),
            typeof(uiActionPointLabel), typeof(uiLocationMenuDisplay) })
        {
            SceneBuilder.Create<Component>(manager.Name, null, manager);
        }
        FTKUI ui = SceneBuilder.Create<FTKUI>("FTKUI", u =>
        {
            // The name-tag template is hidden under a holder on FTKUI, and the message alert
            // starts hidden.
            Hide(u.m_PoiNameTagPrefab.transform, u.transform);
            u.m_MessageAlert.gameObject.SetActive(false);
            InventoryScene.SetUp(u);
        });
        // Four lock sprites are made, named LoreLock0 to LoreLock3.
        ui.m_LoreLockIcons = Enumerable.Range(0, 4).Select(i => new Sprite { name = "LoreLock" + i }).ToArray();
        // BuildWorld must come before LocationScene.Build, which reads FTKHex.Instance. The shop
        // setup must follow it, since LocationScene creates uiBuyMenuHud.
        BuildWorld();
        LocationScene.Build();
        InventoryScene.SetUpShop(uiBuyMenuHud.Instance);
        // The dialog exists before BuildStartGame, whose SetUpOnline wires
        // uiSystemDialog.Instance.
        SceneBuilder.Create<uiSystemDialog>("uiSystemDialog").gameObject.SetActive(false);

        // HazardsScene.Build later finds this object by the name "MainCamera", so it has to exist
        // before that call.
        CameraShakeManager shake = SceneBuilder.Create<CameraShakeManager>("MainCamera", null, typeof(Camera));
        shake.tag = "MainCamera";
        // The three shake levels grow in duration, magnitude and smoothing.
        shake.m_CameraShakeLevels = new[]
        {
            new CameraShakeManager.CameraShakeInfo { m_Duration = 0.2f, m_Magnitude = 0.1f, m_Smooth = 0.2f },
            new CameraShakeManager.CameraShakeInfo { m_Duration = 0.5f, m_Magnitude = 0.3f, m_Smooth = 0.3f },
            new CameraShakeManager.CameraShakeInfo { m_Duration = 1.0f, m_Magnitude = 0.6f, m_Smooth = 0.4f },
        };
        CaptureFrame capture = shake.gameObject.AddComponent<CaptureFrame>();
        capture.m_SavePath = "Capture";
        capture.m_StartCapture = _capture;
        // The capture folder sits beside the data path and is created even when capture is off.
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "..", capture.m_SavePath));

        SelectScreenCamera select = SceneBuilder.Create<SelectScreenCamera>("SelectScreenCamera", null, typeof(Camera));
        // Four stone-hero bases are made, StoneHeroBase0 to StoneHeroBase3, under the title set.
        select.m_StoneHeroBases = Enumerable.Range(0, 4).Select(i => Child("StoneHeroBase" + i, select.m_TitleSet)).ToArray();
        SelectScreenCamera.DioramaType[] seasons = { SelectScreenCamera.DioramaType.Normal, SelectScreenCamera.DioramaType.Xmas, SelectScreenCamera.DioramaType.Easter };
        // Each season gets one diorama node, named DioramaNormal, DioramaXmas or DioramaEaster.
        select.m_SeasonalDioramas = seasons.Select(s => new SelectScreenCamera.SeasonalDiorama { m_DioramaType = s, m_Transforms = new[] { Child("Diorama" + s, select.m_TitleSet) } }).ToArray();
        MeshRenderer ground = Child("Ground", select.m_TitleSet).gameObject.AddComponent<MeshRenderer>();
        // The ground starts with the GroundNormal material, and its seasonal list holds
        // GroundNormal, GroundXmas and GroundEaster.
        ground.material = new Material { name = "GroundNormal" };
        select.m_SeasonalRenderers = new[]
        {
            new SelectScreenCamera.SeasonalRender
            {
                m_Renderer = ground,
                m_SeasonalMaterials = seasons.Select(s => new SelectScreenCamera.SeasonalMaterial { DioramaType = s, m_Material = new Material { name = "Ground" + s } }).ToArray(),
            },
        };
        select.m_TitleSet.gameObject.AddComponent<Diorama>().m_PreviewTimeOfDay = TimeOfDayProperties.TimeOfDay.Dusk;
        // The animator's "pan" trigger is mapped to the "complete" state.
        select.gameObject.AddComponent<Animator>().m_TriggerStates["pan"] = "complete";
        BuildTimeOfDay();

        BuildStartGame();
        HazardsScene.Build();
        MenusScene.Build(ui);
        SceneBuilder.Create<ContinueFSMManager>("ContinueFSMManager");
        SceneBuilder.Create<OnOffManager>("OnOffManager");

        // The prefab library is built after the menus, and its offscreen camera replaces the
        // manager's own camera prefab, which is destroyed.
        Transform prefabs = Prefabs.Build();
        SceneBuilder.Create<OffscreenCamManager>("OffscreenCamManager", m =>
        {
            UnityEngine.Object.DestroyImmediate(m.m_OffscreenCameraPrefab.gameObject);
            m.m_OffscreenCameraPrefab = prefabs.Find("OffscreenCamera").GetComponent<OffscreenCamera>();
        });
        SceneBuilder.Create<ProcessBestiary>("ProcessBestiary");
    }

    /// <summary>The title scene loaded again in the same run: the run's statics stay as they are.</summary>
    static void Reload(bool _capture)
    {
        // Build resets both fields, so their values are read before it runs and written back
        // after.
        bool firstTime = uiStartGame.gIsFirstTime;
        ApiCloudStateResponse cloud = uiStartGame.m_CloudCallbackResponse;
        Build(_capture);
        uiStartGame.gIsFirstTime = firstTime;
        uiStartGame.m_CloudCallbackResponse = cloud;
    }

    static void BuildTimeOfDay()
    {
        // Every TimeOfDay value gets lighting derived from its integer value t. Night has zero
        // light intensity, moon 0.5, no day sound and a duration of 4 instead of 2. If the enum
        // held four values 0 to 3, t = 1 would give intensity 0.75, rotation x 30, ambient 0.9 and
        // sky color one third of the way to dark blue. The sky divides by Length - 1, so the last
        // value reaches the dark color fully. The light color divides by Length, so it never
        // reaches full orange.
        TimeOfDayProperties tod = SceneBuilder.Create<TimeOfDayProperties>("TimeOfDay");
        tod.m_Transition = 0.5f;
        TimeOfDayProperties.TimeOfDay[] times = (TimeOfDayProperties.TimeOfDay[])Enum.GetValues(typeof(TimeOfDayProperties.TimeOfDay));
        tod.m_TODLightingValues = times.ToDictionary(t => t, t => new TimeOfDayProperties.TODLightingValue
        {
            m_LightingDuration = new TimeOfDayProperties.LightingDuration { TimeAmount = t == TimeOfDayProperties.TimeOfDay.Night ? 4 : 2 },
            m_LightingValues = new TimeOfDayProperties.LightingValues
            {
                LightColor = Color.Lerp(Color.white, new Color(1.0f, 0.5f, 0.2f), (float)t / times.Length),
                Intensity = t == TimeOfDayProperties.TimeOfDay.Night ? 0.0f : 1.0f - (float)t / times.Length,
                m_MoonIntensity = t == TimeOfDayProperties.TimeOfDay.Night ? 0.5f : 0.0f,
                Rotation = new Vector3(10.0f + 20.0f * (int)t, 30.0f, 0.0f),
                SkyColor = Color.Lerp(new Color(0.5f, 0.7f, 1.0f), new Color(0.05f, 0.05f, 0.2f), (float)t / (times.Length - 1)),
                EquatorColor = Color.grey,
                GroundColor = Color.black,
                AmbientIntensity = 1.0f - 0.1f * (int)t,
                DaySoundAmount = t == TimeOfDayProperties.TimeOfDay.Night ? 0.0f : 100.0f,
            },
        });
    }

    static void BuildStartGame()
    {
        // SetUpStartGame runs inside Create, before the new object is used further.
        SceneBuilder.Create<uiStartGame>("uiStartGame", SetUpStartGame);
    }

    static void SetUpStartGame(uiStartGame start)
    {
        // All nine screens start inactive, and each one is opened later by its own code.
        foreach (uiScreen screen in new uiScreen[] { start.m_MainScreen, start.m_GameConfig, start.m_HouseRule, start.m_WaitRoom, start.m_LoreStore,
            start.m_Lobby, start.m_ResumeBrowser, start.m_BetaDisclamer, start.m_PrepareToDie })
        {
            screen.gameObject.SetActive(false);
        }
        start.m_CreateCharacterRoot.gameObject.SetActive(false);
        // Character creation is set up before the Prepare to Die button is wired.
        SetUpCharacterCreate(start);
        Wire(start.m_PrepareToDie.gameObject.AddComponent<Button>(), start.OnPrepareToDie);
        Child("Label", start.m_PrepareToDie.transform).gameObject.AddComponent<Text>().text = "Prepare to Die";

        SetUpLoreStore(start.m_LoreStore);
        SetUpResume(start);
        SetUpOnline(start);

        GameConfig config = start.m_GameConfig;
        // The game-definition template moves under its root. It gets a Button whose persistent
        // OnClick carries over to copies made from it.
        config.m_GameDefButtonPrefab.transform.SetParent(config.m_GameDefRoot, false);
        Button defButton = config.m_GameDefButtonPrefab.gameObject.AddComponent<Button>();
        config.m_GameDefButtonPrefab.m_UnitySelectable = defButton;
        defButton.onClick.AddPersistentListener(config.m_GameDefButtonPrefab.OnClick);
        // Three trophies are made, each with a back and a crown node beside the dungeon trophy
        // root.
        config.m_Trophies = Enumerable.Range(0, 3).Select(i => new GameConfig.Trophy { m_Back = Child("TrophyBack" + i, config.m_DungeonTrophyRoot.parent), m_Crown = Child("TrophyCrown" + i, config.m_DungeonTrophyRoot.parent) }).ToArray();
        foreach (FTKInputFieldSelectable field in new[] { config.m_RoomMessage, config.m_Password })
        {
            // Each input field moves under its own "<field name>Root" node before an InputField is
            // added to it.
            field.transform.SetParent(Child(field.name + "Root", config.transform), false);
            field.m_InputField = field.gameObject.AddComponent<InputField>();
        }
        config.m_RegionRoot.transform.SetParent(Child("RegionRoot", config.transform), false);
        foreach (Dropdown dropdown in new[] { config.m_Difficulty, config.m_GameType, config.m_Region })
        {
            // Each dropdown gets a Label Text as its caption, and its value listener is added
            // below.
            dropdown.captionText = Child("Label", dropdown.transform).gameObject.AddComponent<Text>();
        }
        config.m_Difficulty.onValueChanged.AddListener(config.OnChangeValueDiff);
        config.m_GameType.onValueChanged.AddListener(config.OnChangeValueGameType);
        config.m_Region.onValueChanged.AddListener(config.OnChangeValueRegion);
        Wire(config.m_CreateGame, config.OnStartGame);
        Wire(config.m_BackButton, config.OnBack);
        Wire(config.m_HouseRuleButton, config.OnHouseRule);
    }

    static void SetUpOnline(uiStartGame _start)
    {
        _start.m_ConnectingToServerText.text = FTKHub.Localized<Google2u.TextMenu>("STR_Connecting");
        _start.m_ConnectingToServerText.gameObject.SetActive(false);
        // The wait-room and lobby templates move under inactive Prefabs nodes, so they never show
        // themselves.
        _start.m_WaitRoom.m_PlayerPrefab.transform.SetParent(Child("Prefabs", _start.m_WaitRoom.transform), false);
        _start.m_WaitRoom.m_PlayerPrefab.transform.parent.gameObject.SetActive(false);
        _start.m_Lobby.m_RoomPrefab.transform.SetParent(Child("Prefabs", _start.m_Lobby.transform), false);
        _start.m_Lobby.m_RoomPrefab.transform.parent.gameObject.SetActive(false);
        Transform prefabs = Child("Prefabs", _start.transform);
        prefabs.gameObject.SetActive(false);
        // The chat-box template is destroyed and replaced by a fresh one under the start screen's
        // inactive Prefabs node.
        UnityEngine.Object.DestroyImmediate(_start.m_ChatBoxPrefab.gameObject);
        _start.m_ChatBoxPrefab = SceneBuilder.Create<uiChatBox>("m_ChatBoxPrefab", null, prefabs);
        uiSystemDialog dialog = uiSystemDialog.Instance;
        // This reads uiSystemDialog.Instance, which Build creates before BuildStartGame runs.
        Wire(dialog.m_NoButton, dialog.OnNo);
        Wire(Child("m_YesButton", dialog.transform).gameObject.AddComponent<Button>(), dialog.OnYes);
    }

    /// <summary>
    /// The in-world parts the title scene holds: the board's hex art, the player prefab the network
    /// makes the characters from, the overworld camera and the art the location tables name.
    /// </summary>
    static void BuildWorld()
    {
        GameLogic logic = GameLogic.Instance;
        logic.m_TownTeleportSkillMod = 0.02f;
        // The level XP table has ten rising thresholds starting at 0.
        logic.m_PlayerLevelXp = new[] { 0, 30, 80, 150, 240, 350, 500, 700, 950, 1250 };

        FTKHex hex = SceneBuilder.Create<FTKHex>("FTKHex", h =>
        {
            Hide(h.m_FxQuestLock.transform, h.transform);
            Hide(h.m_BrokenSanctum.transform, h.transform);
            Hide(h.m_BrokenSanctumGrand.transform, h.transform);
        });
        // Each stone-hero type gets its own material, named StoneHero plus the type name.
        foreach (MiniHexStoneHero.StoneHeroType type in Enum.GetValues(typeof(MiniHexStoneHero.StoneHeroType)))
        {
            hex.m_StoneHeroMaterials[type] = new Material { name = "StoneHero" + type };
        }
        Transform art = Child("Art", hex.transform);
        // Art is inactive, so the sanctum and statue shared by every table row stay hidden.
        art.gameObject.SetActive(false);
        GameObject sanctum = Child("SanctumArt", art).gameObject;
        sanctum.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "SanctumStone" }, new Material { name = "SanctumGlow" } };
        Child("Light", sanctum.transform).gameObject.AddComponent<Light>();
        foreach (GridEditor.FTK_sanctumStats row in GridEditor.FTK_sanctumStatsDB.GetDB().m_Array)
        {
            row.m_ArtAsset = sanctum;
            row.m_ArtAssetGrand = sanctum;
            // Every sanctum row gets its own fresh sound ID.
            row.m_SoundID = new AkEventID();
        }
        GameObject statue = Child("StoneHeroArt", art).gameObject;
        statue.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "Statue" } };
        foreach (GridEditor.FTK_stoneHero row in GridEditor.FTK_stoneHeroDB.GetDB().m_Array)
        {
            row.m_ArtAsset = statue;
        }

        FTKHub hub = FTKHub.Instance;
        OverworldCamera overworld = hub.m_OverworldCamera.gameObject.AddComponent<OverworldCamera>();
        overworld.m_Camera = hub.m_OverworldCamera;
        // The overworld camera and the main GUI start off; play code turns them on.
        hub.m_OverworldCamera.enabled = false;
        hub.m_OverworldCamera.gameObject.SetActive(false);
        hub.m_GuiMain.SetActive(false);

        Transform prefabs = Child("Prefabs", hub.transform);
        prefabs.gameObject.SetActive(false);
        // The hub's old player prefab is destroyed, and a new one is built under an inactive
        // Prefabs node with PhotonView and CharacterStats on its root.
        UnityEngine.Object.DestroyImmediate(hub.m_PlayerPrefab);
        CharacterOverworld player = SceneBuilder.Create<CharacterOverworld>("PlayerPrefab", cow =>
        {
            UnityEngine.Object.DestroyImmediate(cow.m_CharacterStats.gameObject);
            // The stats child is destroyed, and the CharacterStats on the root takes its place.
            cow.m_CharacterStats = cow.GetComponent<CharacterStats>();
            cow.m_Avatar.m_Animator.Play("Idle");
            Child("Label", cow.m_UIPlayMainHud.m_TurnIndicator.transform).gameObject.AddComponent<Text>().text = "Turn";
            cow.m_UIPlayMainHud.m_TurnIndicator.SetActive(false);
            cow.m_UIPlayMainHud.m_Death.SetActive(false);
            cow.m_UIPlayMainHud.m_HudText.gameObject.SetActive(false);
            cow.m_UIPlayMainHud.gameObject.SetActive(false);
            CharacterDummy dummy = Child("Dummy", cow.transform).gameObject.AddComponent<CharacterDummy>();
            // The dummy's body is a separate CharacterEventListener child that starts in its Idle
            // state.
            dummy.m_EventListener = SceneBuilder.Create<CharacterEventListener>("Body", body => body.m_Animator.Play("Idle"), dummy.transform);
        }, prefabs, typeof(PhotonView), typeof(CharacterStats));
        hub.m_PlayerPrefab = player.gameObject;
        // The prefab is registered under its name, "PlayerPrefab". MenusScene later adds an
        // EncounterCam to its avatar.
        Resources.Register(player.name, player.gameObject);
    }

    static void SetUpCharacterCreate(uiStartGame _start)
    {
        uiCharacterCreateRoot root = _start.m_CreateCharacterRoot;
        root.m_UIRoot.gameObject.SetActive(false);
        root.m_CoopButtons.gameObject.SetActive(false);
        root.m_Selectables.AddRange(new[] { root.m_StartButton, root.m_BackButton, root.m_RandomizeButton });
        // One slot node is made per allowed player, Slot0 up to gMaxPlayers - 1.
        root.m_CreateUITargets = Enumerable.Range(0, GameFlowMC.gMaxPlayers).Select(i => Child("Slot" + i, root.m_UIRoot)).ToArray();
        uiQuickPlayerCreate create = root.m_CreateUIPrefab;
        // The create-player template is hidden under a holder on the root.
        Hide(create.transform, root.transform);
        // The template offers three main colors, two skin colors and three hair colors.
        create.m_MainColorArray = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f), new Color(0.1f, 0.6f, 0.2f) };
        create.m_SkinColorArray = new[] { new Color(1.0f, 0.85f, 0.7f), new Color(0.6f, 0.4f, 0.25f) };
        create.m_HairColorArray = new[] { Color.black, new Color(0.5f, 0.3f, 0.1f), new Color(0.9f, 0.8f, 0.3f) };
        create.m_PlayerNameInput.m_InputField = create.m_PlayerNameInput.gameObject.AddComponent<InputField>();
        create.m_ReadyMark.SetActive(false);
        Child("Label", create.m_ReadyMark.transform).gameObject.AddComponent<Text>().text = "Ready";

        // The Enter Fahrul button moves under the character-create root and starts hidden.
        _start.m_EnterFahrulButton.SetParent(root.transform, false);
        _start.m_EnterFahrulButton.gameObject.SetActive(false);
        Wire(_start.m_EnterFahrulButton.gameObject.AddComponent<Button>(), _start.EnterFahrul);
        Child("Label", _start.m_EnterFahrulButton).gameObject.AddComponent<Text>().text = "Enter Fahrul";
        _start.m_RandomizePartyButton.gameObject.AddComponent<Button>();
    }

    /// <summary>
    /// A prefab the scene keeps out of sight, under an inactive holder.
    /// </summary>
    internal static void Hide(Transform _prefab, Transform _owner)
    {
        // The holder is named "<prefab name>Holder" and sits under the owner. Being inactive, it
        // keeps the prefab out of the hierarchy without changing the prefab's own active flag, so
        // copies of it start active.
        Transform holder = Child(_prefab.name + "Holder", _owner);
        holder.gameObject.SetActive(false);
        _prefab.SetParent(holder, false);
    }

    static void SetUpLoreStore(uiLoreStore _store)
    {
        // The store's item display, last-selected and selectable parent are destroyed. The scroll
        // view's content becomes the selectable parent, and the lore root moves into it.
        UnityEngine.Object.DestroyImmediate(_store.m_ItemDisplay.gameObject);
        UnityEngine.Object.DestroyImmediate(_store.m_LastSelected.gameObject);
        UnityEngine.Object.DestroyImmediate(_store.m_SelectableParent.gameObject);
        _store.m_SelectableParent = _store.m_ScrollRect.content;
        _store.m_LoreRoot.SetParent(_store.m_SelectableParent, false);

        Transform prefabs = Child("Prefabs", _store.transform);
        prefabs.gameObject.SetActive(false);
        _store.m_RowPrefab.transform.SetParent(prefabs, false);
        // Each row prefab lays out its cards in a grid constrained to 3.
        _store.m_RowPrefab.AddComponent<GridLayoutGroup>().constraintCount = 3;
        Child("Title", _store.m_RowPrefab.transform).gameObject.AddComponent<Text>();
        UnityEngine.Object.DestroyImmediate(_store.m_CardPrefab);
        _store.m_CardPrefab = SceneBuilder.Create<uiLoreCard>("m_CardPrefab", card =>
        {
            // The card's selectable child is swapped for a Button on the card itself. Its
            // persistent OnClick carries over to every card copied from it.
            UnityEngine.Object.DestroyImmediate(card.m_UnitySelectable.gameObject);
            card.m_UnitySelectable = card.gameObject.AddComponent<Button>();
            ((Button)card.m_UnitySelectable).onClick.AddPersistentListener(card.OnClick);
            card.m_CostDisplay.transform.SetParent(card.m_CostRoot, false);
            card.m_CostImage.transform.SetParent(card.m_CostRoot, false);
            card.m_Highlight.gameObject.SetActive(false);
        }, prefabs).gameObject;

        // The Lore Store button lives on the main screen. It closes the current screen before
        // showing the store.
        Transform open = Child("LoreStoreButton", _store.GetComponentInParent<uiStartGame>().m_MainScreen.transform);
        Child("Label", open).gameObject.AddComponent<Text>().text = "Lore Store";
        Wire(open.gameObject.AddComponent<Button>(), () =>
        {
            uiScreen.CloseCurrent();
            _store.gameObject.SetActive(true);
            _store.Show();
        });

        uiLoreConfirm confirm = _store.m_ConfirmHud;
        // The confirm's old owner object is destroyed, and the store becomes its owner.
        UnityEngine.Object.DestroyImmediate(confirm.m_Owner.gameObject);
        confirm.m_Owner = _store;
        Wire(Child("Yes", confirm.m_ChoiceButtons).gameObject.AddComponent<Button>(), confirm.OnYes);
        Wire(Child("No", confirm.m_ChoiceButtons).gameObject.AddComponent<Button>(), confirm.OnNo);
        Wire(Child("Okay", confirm.m_OkayButtons).gameObject.AddComponent<Button>(), confirm.OnOkay);
    }

    static void SetUpResume(uiStartGame _start)
    {
        ResumeBrowser browser = _start.m_ResumeBrowser;
        Transform prefabs = Child("Prefabs", browser.transform);
        prefabs.gameObject.SetActive(false);
        UnityEngine.Object.DestroyImmediate(browser.m_RunPrefab.gameObject);
        // The run template is replaced by a bare Button with a Label under the browser's inactive
        // Prefabs node.
        browser.m_RunPrefab = Child("m_RunPrefab", prefabs).gameObject.AddComponent<Button>();
        Child("Label", browser.m_RunPrefab.transform).gameObject.AddComponent<Text>();
    }

    static void Wire(Button _button, UnityAction _action)
    {
        // AddListener is a runtime listener, so it is not copied when the button's object is
        // instantiated.
        _button.onClick.AddListener(_action);
    }

    internal static Transform Child(string _name, Transform _parent)
    {
        Transform t = new GameObject(_name).transform;
        // Passing false keeps the new node's default local position, rotation and scale under the
        // parent.
        t.SetParent(_parent, false);
        return t;
    }
}
