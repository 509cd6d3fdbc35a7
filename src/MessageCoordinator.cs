/*
 * Handles each message request by its type and reads the untyped arguments by position, casting
 * each one to what that case expects. Portrait cases pass the FSM's Continue to the presenter as
 * the close callback, so the flow waits until the message is closed. Alert, chaos and unlisted
 * types continue at once, and the reward case hands the FSM to the reward menu.
 */
using GridEditor;
using UnityEngine;

/// <summary>
/// Puts the game's story and portrait messages in turn; the continuation runs once a message is done.
/// </summary>
public class MessageCoordinator : MonoBehaviour
{
    public enum MessageType
    {
        IntroStory,
        GeneralPortraitMsg,
        GlobalMessageCOW,
        ChaosChange,
        CultDeviceReveal,
        ChaosStatue,
        ChooseReward,
    }

    static MessageCoordinator gInstance;
    public static MessageCoordinator Instance
    {
        get
        {
            if (gInstance == null)
            {
                // The instance is found once and cached. None is ever created, so this is null
                // when the scene has no coordinator.
                gInstance = FindObjectOfType<MessageCoordinator>();
            }
            return gInstance;
        }
    }

    public void CoordinateMsg(ContinueFSM _cfsm, MessageType _type, params object[] _args)
    {
        switch (_type)
        {
            case MessageType.GeneralPortraitMsg:
                // Expects _args[0] to be a talking-head ID and _args[1] an OnlineText; a missing
                // argument or a wrong type throws.
                MessagePresenter.Instance.ShowPortraitMessage(FTK_talkingHeadDB.Get((FTK_talkingHead.ID)_args[0]), ((OnlineText)_args[1]).GetText(), () => _cfsm.Continue());
                break;
            // _args[1] must be a HexLandID whose hex holds a MiniEncounter, which is marked known
            // before the message shows; _args[2] is a text key, and _args[0] is not read.
            case MessageType.CultDeviceReveal:
                ((MiniEncounter)((HexLandID)_args[1]).GetHexLand().GetPOI()).SetAsKnown();
                MessagePresenter.Instance.ShowPortraitMessage(FTK_talkingHeadDB.Get(GameDefinition.Instance.m_GeneralMessageTalker), FTKHub.Localized<Google2u.TextMisc>((string)_args[2]), () => _cfsm.Continue());
                break;
            case MessageType.ChaosStatue:
                MessagePresenter.Instance.ShowPortraitMessage(FTK_talkingHeadDB.Get(GameDefinition.Instance.m_GeneralMessageTalker), FTKHub.Localized<Google2u.TextMisc>("STR_chaosStatue"), () => _cfsm.Continue());
                break;
            case MessageType.GlobalMessageCOW:
                FTKUI.Instance.DisplayMessageAlert(new[] { ((OnlineText)_args[0]).GetText() });
                _cfsm.Continue();
                break;
            case MessageType.ChooseReward:
                // There is no Continue here, because the reward menu receives the FSM and drives
                // the flow from then on.
                FTKUI.Instance.m_ChooseRewardMenu.InitializeFromDatabase(((OnlineText)_args[0]).GetText(), GameLogic.Instance.GetCurrentCOW(), (FTK_chooseReward.ID)_args[1], _cfsm);
                break;
            case MessageType.ChaosChange:
                // _args[0] must be an int and _args[1] a float, which is rounded and added to it.
                // The sum is clamped to the range 0 to m_MaxChaos and sent to everyone through
                // SetChaos; for example, a sum of 5 with a maximum of 4 sends 4.
                GameFlow.Instance.RPCAllSelf("SetChaos", Mathf.Clamp((int)_args[0] + FTKUtil.RoundToInt((float)_args[1]), 0, GameFlow.Instance.m_MaxChaos));
                _cfsm.Continue();
                break;
            default:
                _cfsm.Continue();
                break;
        }
    }
}
