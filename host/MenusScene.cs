/*
 * Builds the encounter side of the UI. It swaps the choose-reward button's focus and selectable
 * children for a plain Button, and makes blank art objects for mini encounters, dead adventurers,
 * dungeons, towns, pools and camps. Every row of the matching tables is pointed at this art. Then
 * it creates the tutorial, the encounter menu and the message presenter. All art hangs under the
 * inactive MiniEncounterArtHolder beside the UI, so none of it shows until other code moves or
 * activates it. It reads FTKHub.Instance.m_PlayerPrefab, so BuildWorld must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using static TitleScene;

/// <summary>
/// The menus at a point of interest in the scene: the encounter menu with its panels, the portrait
/// message its presenter shows, and the choose-reward menu with its button prefab on FTKUI.
/// </summary>
public static class MenusScene
{
    public static void Build(FTKUI _ui)
    {
        uiChooseRewardMenu choose = _ui.m_ChooseRewardMenu;
        choose.gameObject.AddComponent<CanvasGroup>();
        choose.gameObject.AddComponent<FTKInputFocus>();
        uiChooseRewardButton button = _ui.m_ChooseRewardButton;
        // The button's own focus and selectable objects are destroyed before a plain Button goes
        // on the root.
        Object.DestroyImmediate(button.m_InputFocus.gameObject);
        Object.DestroyImmediate(button.m_UnitySelectable.gameObject);
        button.gameObject.AddComponent<Button>();
        Hide(button.transform, _ui.transform);
        _ui.m_GlobalMessage.gameObject.SetActive(false);

        // The holder is made under the UI's parent, beside FTKUI rather than inside it.
        Transform art = Child("MiniEncounterArt", Child("MiniEncounterArtHolder", _ui.transform.parent));
        // Deactivating the shared holder hides the mini-encounter art and every PlaceArt object
        // made below.
        art.parent.gameObject.SetActive(false);
        art.gameObject.AddComponent<MeshRenderer>().material = new Material { name = "MiniEncounter" };
        Child("EncounterCam", art);
        // Every mini-encounter row shares the one art object.
        foreach (GridEditor.FTK_miniEncounter row in GridEditor.FTK_miniEncounterDB.GetDB().m_Array)
        {
            row.m_ArtAsset = art.gameObject;
        }
        GameObject deadAdventurer = PlaceArt("DeadAdventurer", art.parent);
        foreach (GridEditor.FTK_deadAdventurer row in GridEditor.FTK_deadAdventurerDB.GetDB().m_Array)
        {
            row.m_ArtAsset = deadAdventurer;
        }
        GameObject dungeon = PlaceArt("Dungeon", art.parent);
        foreach (GridEditor.FTK_dungeonEncounter row in GridEditor.FTK_dungeonEncounterDB.GetDB().m_Array)
        {
            row.m_ArtAsset = dungeon;
        }
        GameObject town = PlaceArt("Town", art.parent);
        foreach (GridEditor.FTK_townStats row in GridEditor.FTK_townStatsDB.GetDB().m_Array)
        {
            row.m_RenderAsset = town;
        }
        // Pool and camp art are found by registered path rather than through table rows.
        Resources.Register("Locations/AlluringPoolArt", PlaceArt("AlluringPool", art.parent));
        Resources.Register("Locations/SafeCampArt", PlaceArt("SafeCamp", art.parent));

        // The player prefab's avatar gets an EncounterCam node as well, like each place's art.
        Child("EncounterCam", FTKHub.Instance.m_PlayerPrefab.GetComponent<CharacterOverworld>().m_Avatar.transform);

        SceneBuilder.Create<FTKHelp.FTKTutorial>("FTKTutorial");
        SceneBuilder.Create<uiEncounterMenu>("uiEncounterMenu", SetUpEncounterMenu);
        // The presenter's setup hides the button prompt and moves the portrait, speaker, title,
        // message and prompt under the message panel. It then hides the panel, so one SetActive
        // call shows or hides them all.
        SceneBuilder.Create<MessagePresenter>("MessagePresenter", presenter =>
        {
            uiPortraitMessageHud hud = presenter.m_PortraitMessageHud;
            hud.m_ButtonPrompt.gameObject.SetActive(false);
            hud.m_WorldSpaceZoom.transform.SetParent(hud.transform, false);
            foreach (Component part in new Component[] { hud.m_Portrait, hud.m_Speaker, hud.m_SpeakerTitle, hud.m_Message, hud.m_ButtonPrompt })
            {
                part.transform.SetParent(hud.m_MessagePanel, false);
            }
            hud.m_MessagePanel.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// A place's blank art with the node the encounter camera looks from.
    /// </summary>
    static GameObject PlaceArt(string _name, Transform _holder)
    {
        // The names follow the argument: "Town" gives a child "TownArt" whose material is named
        // "Town", with an EncounterCam child below it.
        Transform art = Child(_name + "Art", _holder);
        art.gameObject.AddComponent<MeshRenderer>().material = new Material { name = _name };
        Child("EncounterCam", art);
        return art.gameObject;
    }

    static void SetUpEncounterMenu(uiEncounterMenu _menu)
    {
        // Moves the header parts under the main panel and nests the sub-panels and slot panel in
        // the slot root, which itself sits under the main panel. The single SetActive(false) at
        // the end therefore hides the whole menu.
        Transform main = _menu.m_MainPanel.transform;
        foreach (Component part in new Component[] { _menu.m_PoiName, _menu.m_FlavorPopup, _menu.m_LoreDescription, _menu.m_WarningPopup, _menu.m_PoiImage,
            _menu.m_MoreInfoButton, _menu.m_CostRoot, _menu.m_EnemyLevelRoot.transform, _menu.m_SlotAndPanelRoot, _menu.m_WorldSpaceZoom })
        {
            part.transform.SetParent(main, false);
        }
        _menu.m_SubPanels.transform.SetParent(_menu.m_SlotAndPanelRoot, false);
        _menu.m_SlotPanel.transform.SetParent(_menu.m_SlotAndPanelRoot, false);
        _menu.m_PoiImage.rectTransform.sizeDelta = new Vector2(300f, 200f);
        // The button labels come from the localized text table, and each m_Func string names what
        // the button runs.
        _menu.m_DefaultButtons = new[]
        {
            new SubPanelBaseBase.ButtonInfo { m_Display = FTKHub.Localized<Google2u.TextMenu>("STR_buttonLeave"), m_Func = "Leave" },
            new SubPanelBaseBase.ButtonInfo { m_Display = FTKHub.Localized<Google2u.TextMenu>("STR_buttonEndTurn"), m_Func = "EndTurn" },
        };
        // Each of the eight panels moves under m_SubPanels. Its button template gets a Label Text
        // and is hidden under a holder on that panel.
        foreach (SubPanelBaseBase panel in new SubPanelBaseBase[] { _menu.m_EnemyPanel, _menu.m_DeadAdventurerPanel, _menu.m_RevivalPanel, _menu.m_WishingWellPanel,
            _menu.m_SkillTestPanel, _menu.m_ServicePanel, _menu.m_CarnivalMenu, _menu.m_GambleDenMenu })
        {
            panel.transform.SetParent(_menu.m_SubPanels.transform, false);
            Child("Label", panel.m_ButtonPrefab.transform).gameObject.AddComponent<Text>();
            Hide(panel.m_ButtonPrefab.transform, panel.transform);
        }
        _menu.m_MainPanel.SetActive(false);
    }
}
