/*
 * Sets up the location menus on scene singletons that already exist, and adds the boat and airship
 * objects the network makes. It tints every character-modifier type white and hides each menu's
 * entry template under an inactive holder. It also gives every menu a Close button and leaves all
 * menus inactive. It reads uiLocationMenuDisplay.Instance, FTKHex.Instance and GameLogic.Instance,
 * so TitleScene.Build runs it only after its manager loop and BuildWorld have made them.
 */
using UnityEngine;
using UnityEngine.UI;
using static TitleScene;

/// <summary>
/// The location menus the scene holds: the menu panel with its entry button, the market, the services and the
/// side quests, each hidden until a location opens it.
/// </summary>
public static class LocationScene
{
    public static void Build()
    {
        // Every ModType value gets an entry, so a color lookup by any modifier type finds white.
        foreach (GridEditor.FTK_characterModifier.ModType type in System.Enum.GetValues(typeof(GridEditor.FTK_characterModifier.ModType)))
        {
            VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[type] = Color.white;
        }
        VisualParams.Instance.m_NewShopIconRound = 3;
        VisualParams.Instance.m_NewQuestIconRound = 3;
        Transform fx = FTKHex.Instance.m_FxPoiActive.transform;
        // The holder goes under the effect's own parent, so the effect keeps its place in the tree
        // but stops showing.
        Hide(fx, fx.parent);

        uiLocationMenuDisplay display = uiLocationMenuDisplay.Instance;
        // Only the location display's entry gets true here, so only its clicks call the entry's
        // OnClick.
        SetUpEntry(display.m_Menu.m_EntryPrefab, display.m_Menu.m_EntryRoot, true);
        display.gameObject.SetActive(false);

        Transform ui = FTKUI.Instance.transform;
        SceneBuilder.Create<uiBuyMenuHud>("uiBuyMenuHud", m => SetUpEntry(m.m_EntryPrefab, m.m_EntryRoot, false), ui);
        SceneBuilder.Create<uiTownServiceMenu>("uiTownServiceMenu", m => SetUpEntry(m.m_EntryPrefab, m.m_EntryRoot, false), ui);
        SceneBuilder.Create<uiGetQuestMenu>("uiGetQuestMenu", m => SetUpEntry(m.m_EntryPrefab, m.m_EntryRoot, false), ui);
        // In C# 5 and later each foreach pass has its own menu variable, so each Close lambda
        // messages its own menu and not the last one in the array.
        foreach (MonoBehaviour menu in new MonoBehaviour[] { uiBuyMenuHud.Instance, uiTownServiceMenu.Instance, uiGetQuestMenu.Instance })
        {
            Child("Close", menu.transform).gameObject.AddComponent<Button>().onClick.AddListener(() => menu.SendMessage("Close"));
            menu.gameObject.SetActive(false);
        }

        GameLogic.Instance.m_MiscManager.m_BaseBoatRepairCost = 20;

        GameObject prefabs = new GameObject("LocationPrefabs");
        prefabs.SetActive(false);
        // The boat sits under the inactive holder, so it never shows itself, and it is registered
        // under its bare name "MMboat".
        GameObject boat = Child("MMboat", prefabs.transform).gameObject;
        boat.AddComponent<PhotonView>();
        boat.AddComponent<MiniHexBoat>().m_MiniHexType = MiniHexInfo.MiniHexType.Boat;
        Resources.Register(boat.name, boat);

        // The airship is neither parented nor registered, so it stays an active root object.
        GameObject airShip = new GameObject("AirShip");
        airShip.AddComponent<PhotonView>();
        airShip.AddComponent<MiniHexAirShip>();
    }

    static void SetUpEntry(uiLocationMenuEntry _entry, Transform _root, bool _callsLocation)
    {
        // The holder is made beside the entry root, under that root's parent.
        Hide(_entry.transform, _root.parent);
        _entry.m_Button = _entry.gameObject.AddComponent<Button>();
        _entry.gameObject.AddComponent<ServiceButton>();
        if (_callsLocation)
        {
            // A persistent listener is serialized with the button, so copies made from this
            // template keep the click too; a plain AddListener call would not carry over.
            _entry.m_Button.onClick.AddPersistentListener(_entry.OnClick);
        }
    }
}
