/*
 * Sends sound events to the sound engine, either by name or by numeric ID, through one scene
 * instance that is looked up on first use. Each event plays on the object passed in, or on this
 * manager's own object when none is given.
 */
using UnityEngine;

/// <summary>
/// Sends the game's sound events to the sound engine.
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager gInstance;
    public static AudioManager Instance
    {
        get
        {
            // The scene is searched again on every read until an instance is found, so a scene
            // without one gives null each time.
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<AudioManager>();
            }
            return gInstance;
        }
    }

    public void AudioEvent(string _event, GameObject _source = null)
    {
        AkSoundEngine.PostEvent(_event, _source != null ? _source : gameObject);
    }

    public void AudioEvent(AkEventID _event, GameObject _source)
    {
        AudioEvent(_event.m_EventID, _source);
    }

    public void AudioEvent(int _eventID, GameObject _source = null)
    {
        AkSoundEngine.PostEvent((uint)_eventID, _source != null ? _source : gameObject);
    }

    /// <summary>
    /// Both events play on the manager's own object, because the source is null.
    /// </summary>
    public void MainMenuToGameStartMusic()
    {
        AudioEvent("Stop_main_menu_music", null);
        AudioEvent("Unmute_All_Exploration_Audio", null);
    }
}
