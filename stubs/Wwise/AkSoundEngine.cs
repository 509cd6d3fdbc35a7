// Stands in for the Wwise sound engine's AkSoundEngine: there is no sound device here, so game parameter values go nowhere.
public static class AkSoundEngine
{
    public static void SetRTPCValue(string _name, float _value)
    {
    }

    /// <summary>There is no sound device, so no event plays: the invalid playing id, as the engine gives on failure.</summary>
    public static uint PostEvent(string _eventName, UnityEngine.GameObject _gameObject)
    {
        return 0;
    }

    public static uint PostEvent(uint _eventID, UnityEngine.GameObject _gameObject)
    {
        return 0;
    }
}
