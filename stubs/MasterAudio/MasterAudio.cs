// Stands in for Master Audio (namespace DarkTonic.MasterAudio): the scripts import it and call nothing in it, so only the namespace is here.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
    }
}
