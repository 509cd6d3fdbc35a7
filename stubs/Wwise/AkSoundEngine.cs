// Stands in for the Wwise sound engine's AkSoundEngine: there is no sound device here, so game parameter values go nowhere.
public static class AkSoundEngine
{
    public static void SetRTPCValue(string _name, float _value)
    {
    }
}
