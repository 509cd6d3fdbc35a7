/*
 * A sanctum shrine that a character can devote to once. Awake2 reads the sanctum ID and grand flag
 * from instantiation data and builds the art, material colour, light and sound from the sanctum DB
 * entry. Initialize then restores the hidden, claimed, deactivated and broken states.
 * PreShowLocationMenu shows a blocking message when the sanctum is broken, already devoted or the
 * character has another sanctum. Otherwise OnDevote claims it through SanctumManager and shows a
 * portrait message whose continuation closes the menu. Static helpers build display text and
 * modifier IDs without an instance, and keep devote counts across PlayerPrefs and LorePersistence.
 */
using UnityEngine;
using FTKCommon;
using StatsAchievements;

public class MiniHexSanctum : MiniHexInfo
{
    public enum InstantiationDataSanctum
    {
        /// <summary>
        /// SanctumID and IsGrand follow the base MiniHexInfo slots in the instantiationData array,
        /// in that order.
        /// </summary>
        SanctumID = InstantiationDataMiniHexInfo.COUNT,
        IsGrand,
        COUNT
    }

    //Transient Data
    [HideInInspector]
    [FTKSerialize]
    public GridEditor.FTK_sanctumStats.ID m_ID;
    [HideInInspector]
    public Light m_SanctumLight;
    [HideInInspector]
    GameObject m_BrokenSanctum;
    [HideInInspector]
    GameObject m_UnbrokenSanctum;

    //Serialized
    [FTKSerialize]
    public FTKPlayerID m_DevotedPlayer = FTKPlayerID.Null;
    [FTKSerialize]
    public bool m_SetToBreak = false;
    [FTKSerialize]
    public bool m_SanctumClaimed = false;
    [FTKSerialize]
    public bool m_SanctumBroken = false;

    public bool m_Grand;

    public Renderer m_MeshRenderer;

    /// <summary>
    /// Returns null without a lookup when no player is recorded, so callers can compare the result
    /// directly against a character.
    /// </summary>
    CharacterOverworld GetDevotedPlayer()
    {
        if (m_DevotedPlayer == FTKPlayerID.Null)
        {
            return null;
        }

        return FTKHub.Instance.GetCharacterOverworldByFID(m_DevotedPlayer);
    }

    public override void Awake2()
    {
        base.Awake2();
        m_ID = (GridEditor.FTK_sanctumStats.ID)m_PhotonView.instantiationData[(int)InstantiationDataSanctum.SanctumID];
        m_Grand = (bool)m_PhotonView.instantiationData[(int)InstantiationDataSanctum.IsGrand];
        
        m_EnterSoundEvent = GetDBEntry().m_SoundID;

        // Grand sanctums use m_ArtAssetGrand. The spawned object is kept as m_UnbrokenSanctum so
        // breaking can hide it and ActivateHex can restore it.
        AttachGameObject(Instantiate(!m_Grand ? GetDBEntry().m_ArtAsset : GetDBEntry().m_ArtAssetGrand), false, 0f);
        m_MeshRenderer = m_AttachedObject.GetComponentInChildren<Renderer>();
        // Material index 1 carries the sanctum colour, so the art's first renderer needs at least
        // two materials.
        m_MeshRenderer.materials[1].SetColor("_Color", GetDBEntry().m_SanctumColor);
        m_SanctumLight = m_AttachedObject.GetComponentInChildren<Light>();
        m_SanctumLight.color = GetDBEntry().m_SanctumLightColor;
        m_UnbrokenSanctum = m_AttachedObject;

        // Every sanctum starts with its visual off; Initialize turns it on only when the sanctum
        // is claimed.
        GameLogic.Instance.m_SanctumManager.SanctumVisualOff(m_ID, m_MeshRenderer, m_SanctumLight);
    }

    public override void Initialize()
    {
        base.Initialize();
        // Only freshly created sanctums take the game definition's hide setting. Deserialized ones
        // keep their saved m_Hidden.
        if (!m_IsDeserializing)
        {
            m_Hidden = GameDefinition.Instance.m_HideSanctums; 
        }

        if (m_Hidden)
        {
            HidePoi();
        }

        if (m_SanctumClaimed == true)
        {
            GameLogic.Instance.m_SanctumManager.SanctumVisualOn(m_ID, m_MeshRenderer, m_SanctumLight);
            // A claimed sanctum shows its claimed visual and turns its active effects off. An
            // unclaimed one does the reverse.
            ActiveFxToggle(false);
        }
        else
        {
            GameLogic.Instance.m_SanctumManager.SanctumVisualOff(m_ID, m_MeshRenderer, m_SanctumLight);
            ActiveFxToggle(true);
        }

        if (m_Deactivated == true)
        {
            DeactivateHex();
        }

        // Broken state is reapplied last, after deactivation, so a loaded broken sanctum shows the
        // broken mesh.
        if (m_SanctumBroken)
        {
            DoBreakSanctum();
        }
    }

    public override string GetIDString()
    {
        return m_ID.ToString();
    }

    /// <summary>
    /// Clears the pending-break flag, then spawns the normal or grand broken prefab at this
    /// position. It attaches that prefab and hides the unbroken art without destroying it.
    /// </summary>
    public void DoBreakSanctum()
    {
        m_SetToBreak = false;
        m_SanctumBroken = true;

        m_BrokenSanctum = Instantiate(!m_Grand ? FTKHex.Instance.m_BrokenSanctum : FTKHex.Instance.m_BrokenSanctumGrand, transform.position, Quaternion.identity);

        AttachGameObject(m_BrokenSanctum, false, 0f);

        m_UnbrokenSanctum.SetActive(false);
    }

    

	public override void ActivateHex()
	{
		base.ActivateHex();
        // Reattaches and shows the unbroken art. If the sanctum was broken, it clears the flag and
        // destroys the broken object so that only the intact mesh remains.
        AttachGameObject(m_UnbrokenSanctum, false, 0f);
        m_UnbrokenSanctum.SetActive(true);

        if (m_SanctumBroken)
        {
            m_SanctumBroken = false;
            Destroy(m_BrokenSanctum.gameObject);
        }

    }

    public override string GetFoundInfoString()
    {
        return FTKHub.Localized<Google2u.TextInfo>("STR_SanctumFoundInfo1");
    }

    public override MenuPOIDisplayValues GetMenuDisplayValues()
    {
        MenuPOIDisplayValues values = new MenuPOIDisplayValues(this);

        values.m_Top = GetPOIProfile().m_Effect;
        values.m_Bottom = FTKHub.Localized<Google2u.TextLore>("STR_SanctumLore");

        return values;
    }

    //static version that can be used for displaying for static sanctums that don't exist yet
    public static string GetSanctumPOIDisplayValue(GridEditor.FTK_sanctumStats.ID _id, bool _isGrand)
    {
        // The title key is "STR_" plus the ID name plus "Display". Grand sanctums wrap that title
        // in the STR_sanctumGrand format string.
        string title = FTKHub.Localized<Google2u.TextLore>("STR_" + _id.ToString() + "Display");
        if (_isGrand)
        {
            return string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_sanctumGrand"), title);
        }

        return title;
    }

    public static string GetSanctumModDisplay(GridEditor.FTK_sanctumStats.ID _id, bool _isGrand)
    {
        // Three lines are joined with newlines: the gold devote prompt, the full-heal text, and
        // the unformatted modifier description.
        string[] display = new string[3];

        display[0] = FTKUI.GetKeyInfoRichText(VisualParams.Instance.m_ColorTints.m_Gold, true, FTKHub.Localized<Google2u.TextMenu>("STR_DevoteToReceive"));
        display[1] = FTKHub.Localized<Google2u.TextMenu>("STR_FullHeal");
        display[2] = GridEditor.FTK_characterModifier.GetModDisplay(GridEditor.FTK_characterModifierDB.GetDB().GetEntry(GetSanctumModifierID(_id, _isGrand)), false);

        return display[0] + "\n" + display[1] + "\n" + display[2];
    }

    //in this scenario we want a static version that doesn't need a mini hex for display, so it can be added to the description boxes for the static sanctums
    public override string GetPOIDisplayValue()
    {
        return GetSanctumPOIDisplayValue(m_ID, m_Grand);
    }

    public override PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();

        profile.m_Title = GetPOIDisplayValue();
        profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[GridEditor.FTK_characterModifier.ModType.StatMod];

        

        // The effect text is chosen in priority order: devoted, then destroyed, then the modifier
        // description with the attack colour. The destroyed check tests whether the broken object
        // exists, not m_SanctumBroken.
        if (m_SanctumClaimed)
        {
            profile.m_Effect = FTKHub.Localized<Google2u.TextMisc>("STR_SanctumIsDevoted");
        }
        else
        {
            if (m_BrokenSanctum)
            {
                profile.m_Effect = FTKHub.Localized<Google2u.TextMisc>("STR_SanctumIsDestroyed");
            }
            else
            {
                profile.m_Effect = GetModDisplay(m_ID, m_Grand, true);
                profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[GridEditor.FTK_characterModifier.ModType.DefendAttackOther];
            }
        }

        if (m_Grand)  //If grand make the sanctum name gold
        {
            profile.m_TitleColor = VisualParams.Instance.m_ColorTints.m_Gold;
        }

        // Claimed takes precedence, so a claimed sanctum that is also deactivated is shown as
        // cleared rather than locked.
        if (m_SanctumClaimed)
        {
            profile.m_StateCleared = true;
        }
        else if (m_Deactivated)
        {
            profile.m_StateLocked = true;
        }

        return profile;
    }

    /// <summary>
    /// The modifier enum is looked up by name. A sanctum whose ID is named Foo maps to modifier
    /// Foo, or to FooE when grand, so the modifier DB must have matching names.
    /// </summary>
    public static GridEditor.FTK_characterModifier.ID GetSanctumModifierID(GridEditor.FTK_sanctumStats.ID _id, bool _isGrand)
    {
        if (_isGrand)
        {
            return GridEditor.FTK_characterModifier.GetEnum(_id.ToString() + "E");
        }
        else
        {
            return GridEditor.FTK_characterModifier.GetEnum(_id.ToString());
        }
    }

    public static string GetModDisplay(GridEditor.FTK_sanctumStats.ID _id, bool _isGrand, bool _format)
    {
        return GridEditor.FTK_characterModifier.GetModDisplay(GridEditor.FTK_characterModifierDB.GetDB().GetEntry(GetSanctumModifierID(_id, _isGrand)), _format);
    }

    /// <summary>
    /// The menu is shown only for an unclaimed, active sanctum, and only when the current character
    /// has no sanctum yet.
    /// </summary>
    public override bool ShowLocationMenu()
    {
        if (m_SanctumClaimed == true)
        {
            return false;
        }
        if (m_Deactivated == true)
        {
            return false;
        }

        if (GameLogic.Instance.GetCurrentCOW().m_CharacterStats.m_MySanctumID != GridEditor.FTK_sanctumStats.ID.None)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The checks run in order and the first match wins, so a broken sanctum reports broken even
    /// when someone devoted to it. The last case reads m_DevotedSanctum's hex, so that field must
    /// be set whenever m_MySanctumID is not None. A blocked visit shows a global message through
    /// the continue FSM instead of opening the base menu.
    /// </summary>
    public override void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
    {
        bool block = false;
        OnlineText text = new OnlineText();
        CharacterOverworld devotedPlayer = GetDevotedPlayer();

        if (m_SanctumBroken)
        {
            block = true;
            text = new OnlineText("STR_BrokenSanctum", OnlineText.FormatType.None);
        }
        else if (devotedPlayer == _cow)
        {
            block = true;
            text = new OnlineText(
                            new OnlineText.Data("STR_YouAreParagon", false, OnlineText.Data.LocTable.TextMisc),
                            new OnlineText.Data(OnlineText.Data.Type.POIDisplay,
                                m_HexLand.GetHexLandID(), true, OnlineText.Data.LocTable.TextMisc),
                            OnlineText.FormatType.Format);
        }
        else if (devotedPlayer != null && devotedPlayer != _cow)
        {
            block = true;
            text = new OnlineText(
                            new OnlineText.Data("STR_AlreadyHaveParagon", false, OnlineText.Data.LocTable.TextMisc),
                            new OnlineText.Data(OnlineText.Data.Type.POIDisplay,
                                m_HexLand.GetHexLandID(), true, OnlineText.Data.LocTable.TextMisc),
                            new OnlineText.Data(OnlineText.Data.Type.CharacterName,
                                devotedPlayer.m_FTKPlayerID, true, OnlineText.Data.LocTable.TextMisc),
                            OnlineText.FormatType.Format);
        }
        else if (devotedPlayer == null && _cow.m_CharacterStats.m_MySanctumID != GridEditor.FTK_sanctumStats.ID.None)
        {
            block = true;
            text = new OnlineText(
                            new OnlineText.Data("STR_AlreadyHaveSanctum", false, OnlineText.Data.LocTable.TextMisc),
                            new OnlineText.Data(OnlineText.Data.Type.POIDisplay,
                                _cow.m_CharacterStats.m_DevotedSanctum.m_HexLand.GetHexLandID(), true, OnlineText.Data.LocTable.TextMisc),
                            OnlineText.FormatType.Format);
        }


        if (block)
        {
            MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.GlobalMessageCOW,
                text, 0f);
        }
        else
        {
            base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
        }
    }

    public bool OnDevoteCheck(CharacterOverworld _cow, bool _isStartOfTurn)
    {
        // Devotion is refused to the character already devoted here and to any character that
        // already holds a sanctum.
        if (GetDevotedPlayer() == _cow
            || _cow.m_CharacterStats.m_MySanctumID != GridEditor.FTK_sanctumStats.ID.None)
        {
            return false;
        }

        return true;
    }

    public void OnDevote(CharacterOverworld _cow)
    {
        uiLocationMenuDisplay.Instance.HideTemporarily();

        GameLogic.Instance.m_SanctumManager.ClaimSanctum(m_ID, _cow.m_FTKPlayerID, true);

        // The portrait enum is parsed from this sanctum's ID name, so the talking-head list needs
        // an entry with the same name.
        GridEditor.FTK_talkingHead.ID portraitID = GridEditor.FTK_talkingHead.GetEnum(GetIDString());

        // The continue FSM waits only on this client. When the message completes, DevoteFinished
        // shuts the menu down.
        MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(DevoteFinished, ContinueFSM.WaitClients.Self),
                MessageCoordinator.MessageType.GeneralPortraitMsg, portraitID,
                new OnlineText(new OnlineText.Data("STR_" + GetIDString() + "Message1", false, OnlineText.Data.LocTable.TextCharacters),
                    new OnlineText.Data(OnlineText.Data.Type.CharacterNameGained, _cow.m_FTKPlayerID,
                    false, OnlineText.Data.LocTable.TextMisc), new OnlineText.Data(
                        OnlineText.Data.Type.DevoteSanctum, m_HexLand.GetHexLandID(),
                        false, OnlineText.Data.LocTable.TextMisc),
                        OnlineText.FormatType.PortraitMessageObjective)
                );
    }

    public void DevoteFinished()
    {
        uiLocationMenuDisplay.Instance.StartShutdown(null);
    }

    //sanctum data shortcut
    public GridEditor.FTK_sanctumStats GetDBEntry()
    {
        return GridEditor.FTK_sanctumStatsDB.GetDB().GetEntry(m_ID);
    }

    /// <summary>
    /// When a PlayerPrefs value exists, the larger of it and the saved counter is returned. For
    /// example, prefs 4 and counter 3 give 4.
    /// </summary>
    public static int GetDevoteCount(GridEditor.FTK_sanctumStats.ID _id)
    {
        //reads through playerprefs in case we've applied awards in menu but not saved to file .
        //this check is needed to prevent overwriting a newer value than what we got from counters
        if (PlayerPrefs.HasKey(_id + "_devote"))
        {
            return Mathf.Max(PlayerPrefs.GetInt(_id + "_devote"), LorePersistence.Instance.GetCounterValue(GridEditor.FTK_sanctumStatsDB.Get(_id).m_Stat));
        }

        return LorePersistence.Instance.GetCounterValue(GridEditor.FTK_sanctumStatsDB.Get(_id).m_Stat);
    }

    public static void SetDevoteCount(GridEditor.FTK_sanctumStats.ID _id, int _value)
    {
        // The counter is saved first so later reads see it. The PlayerPrefs key is deleted
        // afterwards, so later GetDevoteCount calls fall back to the counter alone.
        LorePersistence.Instance.SaveCounter(GridEditor.FTK_sanctumStatsDB.Get(_id).m_Stat, _value);

        //if this has already been revealed, but still new, then set its loreItem new
        GridEditor.FTK_loreItem entry = GridEditor.FTK_loreItemDB.GetDB().GetEntryByStringID("G" + _id);
        // The statistic is only looked up when a lore item with ID "G" plus the sanctum ID exists.
        GridEditor.FTK_statistic statEntry = entry != null ? GridEditor.FTK_statisticDB.Get(entry.GetStatisticID()) : null;

        // Lore is flagged new only on first reveal, while the reveal stat is not yet met and the
        // value reaches its threshold. For example, a threshold of 5 and a value of 5 flags it; a
        // value of 4 does not.
        if (entry != null && !statEntry.CheckRevealStat() && _value >= statEntry.m_StatValue)  //We are revealing for the first time check unlock
        {
            GameLogic.Instance.SetNewLore();
        }
        if (PlayerPrefs.HasKey(_id + "_devote"))
        {
            PlayerPrefs.DeleteKey(_id + "_devote");
        }

        // The devoted-sanctums statistic grows by 1 on every call, whatever _value is.
        StatsAchievements.StatsAchievements.TryPlayerStatisticAddValue(GridEditor.FTK_statistic.ID.STAT_SANCTUMS_DEVOTED, 1);
    }

    public override void SetMenuEntryAppearance(CharacterOverworld _cow, bool _isStartOfTurn, uiLocationMenuEntry _entry, bool _isPeep)
    {
        base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);

        switch (_entry.m_MethodInfo.Name)
        {
            case "OnDevote":
                // In a peek view the devote entry stays listed but cannot be pressed.
                if (_isPeep)
                    _entry.DisableButton();
                break;

        }
    }
}
