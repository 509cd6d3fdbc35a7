/*
 * A portal point that reads its destination hex ID from instantiation data in Awake2 and resolves
 * it to a HexLand there. Initialize starts a decay timer from MiscManager. Entering runs a timed
 * coroutine on the owning client: it plays effects, moves the character to the destination, then
 * stops camera tracking. The destination portal's m_BlockLocationMenu is raised only during the
 * move, so arriving does not pop up that portal's menu. Peek views disable the enter entry.
 */
using UnityEngine;
using FTKCommon;
using System.Collections;

public class MiniHexPortal : MiniHexInfo
{
    public enum InstantiationDataPortal
    {
        /// <summary>
        /// DestinationID follows the base MiniHexInfo slots in the instantiationData array.
        /// </summary>
        DestinationID = InstantiationDataMiniHexInfo.COUNT,
        COUNT
    }

    //Transient Data
    public HexLand m_PortalDestination;

    //Serialized
    [FTKSerialize]
    public HexLandID m_PortalDestinationID;

    public override void Awake2()
    {
        base.Awake2();
        m_PortalDestinationID = (HexLandID)m_PhotonView.instantiationData[(int)InstantiationDataPortal.DestinationID];
        m_PortalDestination = m_PortalDestinationID.GetHexLand();
    }

    public override void Initialize()
    {
        base.Initialize();

        CreateTimer(GameLogic.Instance.m_MiscManager.m_PortalDecay);
    }

    public override bool ShowLocationMenu()
    {
        if (m_BlockLocationMenu == true)
        {
            return false;
        }

        return true;
    }


    public void OnEnterPortal(CharacterOverworld _cow)
    {
        // Only the owning client hides the menu and runs the sequence, so the move is driven once.
        if (_cow.IsOwner)
        {
            uiLocationMenuDisplay.Instance.HideTemporarily();
            uiLocationMenuDisplay.Instance.m_ContinueFSM.SetEvent("EnterPortal");
            StartCoroutine(OnEnterPortalSequence(_cow));
        }
    }

    IEnumerator OnEnterPortalSequence(CharacterOverworld _cow)
    {
        // The destination's POI is cast directly, so it must be a MiniHexPortal or this cast
        // throws.
        MiniHexPortal otherPortal = (MiniHexPortal)m_PortalDestination.m_POI;
        GameLogic.Instance.InstantiateGameObjectOnHexland("fxUsePortal", _cow.m_HexLand.GetHexLandID(), string.Empty);
        GameLogic.Instance.InstantiateGameObjectOnHexland("fxUsePortal", m_PortalDestination.GetHexLandID(), string.Empty);

        AudioManager.Instance.AudioEvent("Play_gui_ex_poi_teleport_portal_use", null);

        // The 0.75 second wait lets both portal effects and the sound start before the character
        // jumps.
        yield return new WaitForSeconds(0.75f);
        otherPortal.m_BlockLocationMenu = true;

        _cow.PortalMoveTo(m_PortalDestination);
        // The flag is cleared right after the move, so later visits to the destination show its
        // menu again.
        otherPortal.m_BlockLocationMenu = false;

        Movement.Instance.StopTracking();
    }

    public override PoiProfile GetPOIProfile()
    {
        PoiProfile profile = new PoiProfile();

        profile.m_Title = GetPOIDisplayValue();
        profile.m_Effect = FTKHub.Localized<Google2u.TextInfo>("STR_" + GetIDString() + "Effect");
        profile.m_EffectColor = VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[GridEditor.FTK_characterModifier.ModType.StatMod];

        return profile;
    }

    public override void SetMenuEntryAppearance(CharacterOverworld _cow, bool _isStartOfTurn, uiLocationMenuEntry _entry, bool _isPeep)
    {
        base.SetMenuEntryAppearance(_cow, _isStartOfTurn, _entry, _isPeep);

        switch (_entry.m_MethodInfo.Name)
        {
            case "OnEnterPortal":
                if(_isPeep)
                    _entry.DisableButton();
                break;
        }
    }

}
