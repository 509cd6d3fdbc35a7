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
                gInstance = FindObjectOfType<MessageCoordinator>();
            }
            return gInstance;
        }
    }

    public void CoordinateMsg(ContinueFSM _cfsm, MessageType _type, params object[] _args)
    {
        if (_type == MessageType.GlobalMessageCOW)
        {
            FTKUI.Instance.DisplayMessageAlert(new[] { ((OnlineText)_args[0]).GetText() });
        }
        _cfsm.Continue();
    }
}
