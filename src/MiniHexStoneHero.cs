/*
 * Models a stone hero statue on the map that a character can pay tribute to once, after which it
 * stays deactivated. Awake2 reads the statue's ID and type from the network instantiation data,
 * attaches the art asset and tints it by type. OnPayTribute broadcasts OnTributeStoneHero, and
 * each receiving client deactivates the hex and runs TributeStoneHero. TributeStoneHero applies
 * rewards only to characters owned by the local client. GetTributeRewardString describes the same
 * rewards and reads the same static reward constants, so changing a constant changes both the text
 * and the effect.
 */
using FTK;
using GridEditor;
using System.Collections.Generic;
using UnityEngine;

public class MiniHexStoneHero : MiniHexInfo
{
    [FTKSerialize, HideInInspector]
    public FTK_stoneHero.ID m_ID;

    [FTKSerialize, HideInInspector]
    public StoneHeroType m_StoneHeroType = StoneHeroType.StoneHeroRegular;

    public enum InstantiationDataStoneHero
    {
        /// <summary>
        /// Indices continue after the base InstantiationData entries, so the statue's two values
        /// sit after the base slots without overwriting them; COUNT is the total length the spawner
        /// must supply.
        /// </summary>
        StoneHeroID = InstantiationData.COUNT,
        StoneHeroType,
        COUNT
    }

    /// <summary>
    /// GetPOIDisplayValue builds localization keys from these names, for example StoneHeroGold
    /// becomes "STR_StoneHeroGoldDisplay", so renaming a member needs a matching text key.
    /// </summary>
    public enum StoneHeroType
    {
        StoneHeroRegular,
		StoneHeroGold,
		StoneHeroBronze,
		StoneHeroSilver,
        COUNT,
    }

    /// <summary>
    /// Shared by GetTributeRewardString and TributeStoneHero, so the shown reward numbers and the
    /// applied ones stay the same.
    /// </summary>
    private static int		               m_PartyMaxHP = 3;
    private static int		               m_PartyMaxFocus = 1;
    private static GameStage.GenericRewardTier m_TributeXp = GameStage.GenericRewardTier.High;
	private static GameStage.GenericRewardTier m_PartyXp = GameStage.GenericRewardTier.Mid;
	
    public override void Awake2()
    {
        base.Awake2();

        // Must run before GetDBEntry on the art line, because the database lookup uses m_ID.
        m_ID = (FTK_stoneHero.ID)m_PhotonView.instantiationData[(int)InstantiationDataStoneHero.StoneHeroID];
        m_StoneHeroType = (StoneHeroType)m_PhotonView.instantiationData[(int)InstantiationDataStoneHero.StoneHeroType];
        // art asset
        AttachGameObject(Instantiate(GetDBEntry().m_ArtAsset));
        // Runs after the art asset is attached, since SetStoneHeroType looks for a MeshRenderer
        // among this object's children.
        SetStoneHeroType(m_StoneHeroType);
    }

    public override void Initialize()
    {
        base.Initialize();

        // A loaded save keeps its stored hidden state; only a freshly created statue takes the
        // game definition's setting.
        if (!m_IsDeserializing)
        {
            m_Hidden = GameDefinition.Instance.m_HideStoneHeroes;
        }

        if (m_Hidden == true)
        {
            HidePoi();
        }

        // DeactivateHex also turns the active effect off and flashes the POI effect.
        if (m_Deactivated == true)
        {
            ActiveFxToggle(false);
            DeactivateHex();
        }
        else
        {
            ActiveFxToggle(true);
        }
    }

    public void SetStoneHeroType(StoneHeroType _type)
    {
        // Only the first MeshRenderer found among the children is tinted.
        MeshRenderer renderer = GetComponentInChildren<MeshRenderer>();

        Material[] mats = renderer.materials.Clone() as Material[];

        for (int i = 0; i < mats.Length; ++i)
        {
            // Every material slot gets the same per-type material.
            mats[i] = FTKHex.Instance.m_StoneHeroMaterials[_type];
        }

        // Renderer.materials hands out a copy of the array, so the edited array must be assigned
        // back before the change takes effect.
        renderer.materials = mats;
    }

    public override void DeactivateHex()
    {
        base.DeactivateHex();
        ActiveFxToggle(false);
        FlashPoiFx();
    }

    public void CheatResetStoneHero() 
    {
        ActivateHex();
        ActiveFxToggle(true);
    }

    /// <summary>
    /// A tributed (deactivated) statue offers no location menu.
    /// </summary>
    public override bool ShowLocationMenu()
    {
        return !m_Deactivated;
    }

    public override void PreShowLocationMenu(CharacterOverworld _cow, bool _isStartTurn, ContinueFSM _cfsm)
    {
        bool cancelMenu = false;
        OnlineText text = null;

        // A tributed statue shows the "already tributed" message through the coordinator instead
        // of opening the base menu.
        if (m_Deactivated)
        {
            cancelMenu = true;
            text = new OnlineText(
                new OnlineText.Data("STR_HeroIsTributed", false, OnlineText.Data.LocTable.TextMisc)
                , OnlineText.FormatType.None);
        }

        if (cancelMenu)
        {
            MessageCoordinator.Instance.CoordinateMsg(_cfsm, MessageCoordinator.MessageType.GlobalMessageCOW,
                    text, 0.0f);
        }
        else
        {
            base.PreShowLocationMenu(_cow, _isStartTurn, _cfsm);
        }
    }

    public override string GetFoundInfoString()
    {
        return FTKHub.Localized<Google2u.TextInfo>("STR_StoneHeroFoundInfo1");
    }

    public override MenuPOIDisplayValues GetMenuDisplayValues()
    {
        MenuPOIDisplayValues values = new MenuPOIDisplayValues(this);
        values.m_Top = FTKHub.Localized<Google2u.TextLore>("STR_" + GetIDString() + "Popup");
        values.m_Bottom = FTKHub.Localized<Google2u.TextLore>("STR_StoneHeroLore");

        return values;
    }

    public override PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();
        profile.m_Title = GetPOIDisplayValue();

        if (m_Deactivated == true)
        {
            profile.m_Effect = FTKHub.Localized<Google2u.TextMisc>("STR_HeroIsTributed");
        }
        else
        {
            // The reward list is prefixed with a gold-tinted "pay tribute to receive" header line.
            string tributeReward = MiniHexStoneHero.GetTributeRewardString(m_StoneHeroType, m_HexLand.GetRealm());
            tributeReward = FTKUI.GetKeyInfoRichText(VisualParams.Instance.m_ColorTints.m_Gold, true, FTKHub.Localized<Google2u.TextMenu>("STR_PayTributeToReceive")) + "\n" + tributeReward;
            profile.m_Effect = tributeReward;
        }

        profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[FTK_characterModifier.ModType.StatMod];
        profile.m_StateCleared = m_Deactivated;

        return profile;
    }

    /// <summary>
    /// Every type lists full focus and the tribute XP. Bronze adds party XP, Silver adds party max
    /// HP, and Gold adds party max focus. Regular has no case, so it gets only the first two lines.
    /// For example, Silver yields three lines: full focus, the XP gain, and +3 party max health.
    /// </summary>
    public static string GetTributeRewardString(StoneHeroType _type, FTK_realm.ID _realm)
    {
        GameDefinition gameDef = GameDefinition.Instance;

        List<string> strStatueReward = new List<string>();
		
        strStatueReward.Add(FTKHub.Localized<Google2u.TextMenu>("STR_FullFocus"));
        strStatueReward.Add(string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_HudXpGain"), GetStatueXP(gameDef, _realm, m_TributeXp)));
        
        bool addPartyXP = false;
        bool addPartyMaxHP = false;
        bool addPartyMaxFocus = false;

        switch (_type)
        {
            case StoneHeroType.StoneHeroBronze:
                addPartyXP = true;
                break;
            case StoneHeroType.StoneHeroSilver:
                addPartyMaxHP = true;
                break;
            case StoneHeroType.StoneHeroGold:
                addPartyMaxFocus = true;
                break;
        }
        
        if (addPartyXP)
        {
            strStatueReward.Add(string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_PlusPartyXp"), GetStatueXP(gameDef, _realm, m_PartyXp)));
        }

        if (addPartyMaxHP)
        {
            strStatueReward.Add(string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_PlusPartyMaxHealth"), m_PartyMaxHP));
        }

        if (addPartyMaxFocus)
        {
            strStatueReward.Add(string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_PlusPartyMaxFocus"), m_PartyMaxFocus));
        }

        string msg = string.Empty;
        // add everything to the text, apply the correct formatting
        for (int i = 0; i < strStatueReward.Count; ++i)
        {
            // A newline goes only between entries, so the result has no trailing line break.
            if (i < strStatueReward.Count - 1)
            {
                msg += strStatueReward[i] + "\n";
            }
            else
            {
                msg += strStatueReward[i];
            }
        }

        return msg;
    }

    public override string GetPOIDisplayValue()
    {
        return FTKHub.Localized<Google2u.TextLore>("STR_" + m_StoneHeroType.ToString() + "Display");
    }

    public FTK_stoneHero GetDBEntry()
    {
        return FTK_stoneHeroDB.GetDB().GetEntry(m_ID);
    }

    public override string GetIDString()
    {
        return m_ID.ToString();
    }

    public void OnPayTribute(CharacterOverworld _cow)
    {
        // The menu is hidden rather than closed; PayTributeFinished shuts it down once the
        // portrait message continues.
        uiLocationMenuDisplay.Instance.HideTemporarily();

        // The talking-head portrait is found by the statue's ID name, so that enum needs a member
        // with the same name.
        FTK_talkingHead.ID statuePortraitID = FTK_talkingHead.GetEnum(GetIDString());

        RPCAllSelf("OnTributeStoneHero", _cow.m_FTKPlayerID);
				MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(PayTributeFinished, ContinueFSM.WaitClients.Self),
					MessageCoordinator.MessageType.GeneralPortraitMsg, statuePortraitID,
			        new OnlineText(
			            new OnlineText.Data(FTK.TextMisc.STR_StoneHeroTribute, false, OnlineText.Data.LocTable.TextMisc),
                        new OnlineText.Data(OnlineText.Data.Type.CharacterNameGained, _cow.m_FTKPlayerID),
				        new OnlineText.Data(OnlineText.Data.Type.TributeStoneHero, m_HexLand.GetHexLandID())
			           , OnlineText.FormatType.PortraitMessageObjective));
    }

    [PunRPC]
    public void OnTributeStoneHero(FTKPlayerID _tributed)
    {
        // Runs on every client that receives the RPC. Each client deactivates its copy of the hex,
        // while TributeStoneHero limits stat changes to locally owned characters.
        DeactivateHex();
        TributeStoneHero(GameDefinition.Instance, FTKHub.Instance.GetCharacterOverworldByFID(_tributed), this.m_StoneHeroType);
    }
    
    public void PayTributeFinished()
    {
        uiLocationMenuDisplay.Instance.StartShutdown();

    }

    public void OnReadInscription(CharacterOverworld _cow)
    {
        Debug.Log("OnReadInscription");
    }

    private static int GetStatueXP(GameDefinition _gameDef, FTK_realm.ID _realm, GameStage.GenericRewardTier _xp)
    {
        // XP comes from the realm's capped game stage for the given reward tier, so the same tier
        // can give different amounts in different realms.
        return _gameDef.GetCappedStage(_realm).GetXpReward(_xp);
    }

    public static void TributeStoneHero(GameDefinition _gameDef, CharacterOverworld _cow, MiniHexStoneHero.StoneHeroType _type)
    {
        bool applyReward = false;
        bool applyPartyXP = false;
        bool applyPartyMaxHP = false;
        bool applyPartyMaxFocus = false;

        // Regular statues keep -1 here, which cannot equal count + 1 while the stored count is
        // zero or more, so they never unlock lore.
        int loreEntryOffset = -1;

        FTK_realm.ID realm = _cow.m_HexLand.GetRealm();

        switch (_type)
        {
            case StoneHeroType.StoneHeroRegular:
                applyReward = true;
                break;
            case StoneHeroType.StoneHeroBronze:
                loreEntryOffset = FTK_loreItemDB.GetDB().GetEntry(FTK_loreItem.ID.StoneHeroBronze).GetStatistic().m_StatValue;
                applyReward = true;
                applyPartyXP = true;
                break;
            case StoneHeroType.StoneHeroSilver:
                loreEntryOffset = FTK_loreItemDB.GetDB().GetEntry(FTK_loreItem.ID.StoneHeroSilver).GetStatistic().m_StatValue;
                applyReward = true;
                applyPartyMaxHP = true;
                break;
            case StoneHeroType.StoneHeroGold:
                loreEntryOffset = FTK_loreItemDB.GetDB().GetEntry(FTK_loreItem.ID.StoneHeroGold).GetStatistic().m_StatValue;
                applyReward = true;
                applyPartyMaxFocus = true;
                break;
        }

        // Lore unlocks on the tribute whose number equals the lore item's statistic value. For
        // example, with a value of 5 and four tributes already counted, this fifth tribute calls
        // SetNewLore.
        if (loreEntryOffset == GetStoneHeroTributeCount() + 1)
        {
            GameLogic.Instance.SetNewLore();
        }

        // The persisted tribute counter rises on every call, for every statue type.
        SetStoneHeroTributeCount(GetStoneHeroTributeCount() + 1);

        // Only the client owning the tributing character changes that character's stats.
        if (applyReward &&  _cow.IsOwner)
        {
            // fill focus
            _cow.m_CharacterStats.UpdateFocusPoints(_cow.m_CharacterStats.MaxFocus);

            int xpAdd = GetStatueXP(_gameDef, realm, m_TributeXp);

            // add party reward to selected character as well
            if (applyPartyXP)
            {
                // The tributing character also receives the party XP, combined into one UpdateXP
                // call. For Bronze, that is the High-tier XP plus the Mid-tier XP.
                xpAdd += GetStatueXP(_gameDef, realm, m_PartyXp);
            }
            _cow.m_CharacterStats.UpdateXP(xpAdd);

            if (applyPartyMaxHP)
            {
                _cow.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxHP, m_PartyMaxHP);
            }

            if (applyPartyMaxFocus)
            {
                _cow.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxFocus, m_PartyMaxFocus);
            }

            if (_cow.IsInDungeon())
                _cow.m_CurrentDummy.PlayCharacterAbilityEvent(CharacterEventListener.CombatAnimTrigger.ItemUse);


        }

        // Party rewards go to the other characters this client owns that are not waiting to
        // respawn.
        if (applyPartyXP || applyPartyMaxHP || applyPartyMaxFocus)
        {
            // reward every other character in the session
            foreach (CharacterOverworld member in FTKHub.Instance.m_CharacterOverworlds)
            {
				// Don't apply this to network objects. What happens after this check should be strictly local
				if (!member.m_PhotonView.isMine)
                {
					continue;
                }

                // skip the character that used the Tribute
                if (_cow == member)
                {
					continue;
                }

                // a slain character can not participate in the bonus
                if (member.m_WaitForRespawn)
                {
					continue;
                }

                bool doAnimation = true;

                if (applyPartyXP)
                {
                    int xpAdd = GetStatueXP(_gameDef, realm, m_PartyXp);
                    // skip the bonus animation when the xp reaches the next level
                    if (xpAdd >= member.m_CharacterStats.GetXpTillNextPlayerLevel())
                    {
                        doAnimation = false;
                    }
                    member.m_CharacterStats.UpdateXP(xpAdd);
                }

                if (applyPartyMaxHP)
                {
                    member.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxHP, m_PartyMaxHP);
                }

                if (applyPartyMaxFocus)
                {
                    member.m_CharacterStats.AugmentCharacterOther(FTK_miniEncounter.TrainerType.MaxFocus, m_PartyMaxFocus);
                }

                if (doAnimation)
                {
                    if (member.IsInDungeon())
                        member.m_CurrentDummy.PlayCharacterAbilityEvent(CharacterEventListener.CombatAnimTrigger.ItemUse);
                    // statue party effect animation
                    else member.PlayCharacterAbilityEvent(); 
                }
                    

            }

        }
        // The statues-tributed statistic is counted once per call, after any rewards.
        StatsAchievements.StatsAchievements.TryPlayerStatisticAddValue(FTK_statistic.ID.STAT_HERO_STATUES_TRIBUTED);
    }

    public static void SetStoneHeroTributeCount(int _value)
    {
        // Persisted through LorePersistence, so the count carries across sessions and drives the
        // lore check in TributeStoneHero.
        LorePersistence.Instance.SaveCounter(FTK_statistic.ID.STAT_LU_STONE_HERO_TRIBUTES, _value);
    }

    public static int GetStoneHeroTributeCount()
    {
        return LorePersistence.Instance.GetCounterValue(FTK_statistic.ID.STAT_LU_STONE_HERO_TRIBUTES);
    }

    public override void SetMenuEntryAppearance(
        CharacterOverworld _cow
        , bool _isStartOfTurn
        , uiLocationMenuEntry _entry
        , bool _isPeep)
    {
        base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);

        // Entries are matched by method name string, so renaming OnPayTribute would silently stop
        // this peep-mode disable.
        switch (_entry.m_MethodInfo.Name)
        {
            case "OnPayTribute":
                if (_isPeep)
                {
                    _entry.DisableButton();
                }
                break;
        }
    }
}
