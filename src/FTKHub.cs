using Google2u;
using UnityEngine;

public class FTKHub : MonoBehaviour
{
    public static string Localized<T>(string _key) where T : IGoogle2uDB
    {
        IGoogle2uDB table = (IGoogle2uDB)typeof(T).GetProperty("Instance").GetValue(null);
        IGoogle2uRow row = table.GetGenRow(_key);
        return row != null ? row._EN : _key;
    }
}
