/*
 * Declares the log groups; Combat is the only one.
 */
namespace FTKLog
{
    public enum LogGroup
    {
        Combat,
    }
}
