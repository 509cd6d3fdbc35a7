/// <summary>
/// The platform's path separator, such as '\\' on Windows.
/// </summary>
public static class FileSystemHelper
{
    public static readonly char DirectorySeparator = System.IO.Path.DirectorySeparatorChar;
}
