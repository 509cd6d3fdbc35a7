using System.Collections.Generic;

public static class FTKUtil
{
    public static List<T> ArrayToList<T>(T[] _array)
    {
        return new List<T>(_array);
    }
}
