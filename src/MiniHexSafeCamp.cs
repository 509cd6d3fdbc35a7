/*
 * A temporary camp that decays on MiscManager's safe-camp timer and tints its tent in its owner's
 * main colour. It offers two actions, resting and meditating. Each action adjusts the visiting
 * character's stats, then shuts down the location menu and forces the turn to end. Both actions
 * are disabled in peek views. The menu's bottom text is formatted with the same decay value that
 * drives the timer.
 */
using UnityEngine;
using FTKCommon;

public class MiniHexSafeCamp : MiniHexInfo
{
    public enum InstantiationDataSafeCamp
    {
        Owner = InstantiationDataMiniHexInfo.COUNT,
        COUNT
    }
    //Transient Data
    public Renderer m_Tent;
    public CharacterOverworld m_Owner;

    public override void Awake2()
    {
        base.Awake2();
    }

    public override void Initialize()
    {
        base.Initialize();

        CreateTimer(GameLogic.Instance.m_MiscManager.m_SafeCampDecay);

        // The owner is looked up by player ID from instantiation data. If no character matches,
        // the tent keeps its default colour.
        m_Owner = FTKHub.Instance.GetCharacterOverworldByFID((FTKPlayerID)m_PhotonView.instantiationData[(int)InstantiationDataSafeCamp.Owner]);
        if (m_Owner)
        {
            // Material index 1 is the tinted slot, so the tent renderer needs at least two
            // materials.
            m_Tent.materials[1].color = m_Owner.m_CharacterStats.m_ColorMain;
        }
    }

    public override bool ShowLocationMenu()
    {
        
        return true;
    }

    public void OnRest(CharacterOverworld _cow)
    {
        // Resting only raises m_InnQue here; no health is changed in this method.
        _cow.m_CharacterStats.m_InnQue++;
		uiLocationMenuDisplay.Instance.StartShutdown(null);
         uiLocationMenuDisplay.Instance.ForceEndTurn();
    }

    public void OnMeditate(CharacterOverworld _cow)
    {
        // Meditating passes 100 focus points with the flag set, and the ability event shows the
        // localized full-focus text.
        _cow.m_CharacterStats.UpdateFocusPoints(100, true);
        _cow.PlayCharacterAbilityEvent(FTKHub.Localized<Google2u.TextMisc>("STR_fullFocus"));
		uiLocationMenuDisplay.Instance.StartShutdown(null);
         uiLocationMenuDisplay.Instance.ForceEndTurn();
    }

    public override PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();

        profile.m_Title = GetPOIDisplayValue();
        profile.m_Effect = FTKHub.Localized<Google2u.TextInfo>("STR_" + GetIDString() + "Effect");
        profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[GridEditor.FTK_characterModifier.ModType.StatMod];

        return profile;
    }

    public override MenuPOIDisplayValues GetMenuDisplayValues()
    {
        MenuPOIDisplayValues values = base.GetMenuDisplayValues();
        // The base bottom text is used as a format string: a {0} placeholder becomes the decay
        // value, for example 3.
        values.m_Bottom = string.Format(values.m_Bottom, GameLogic.Instance.m_MiscManager.m_SafeCampDecay);

        return values;
    }

    public override void SetMenuEntryAppearance(CharacterOverworld _cow, bool _isStartOfTurn, uiLocationMenuEntry _entry, bool _isPeep)
    {
        base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);

        switch (_entry.m_MethodInfo.Name)
        {
            case "OnRest":
            case "OnMeditate":
                if (_isPeep)
                    _entry.DisableButton();
                break;
                
        }
    }
}
