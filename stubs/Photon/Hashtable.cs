// Stands in for ExitGames' Hashtable: a dictionary whose missing keys read as null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object _key]
        {
            get
            {
                return TryGetValue(_key, out object value) ? value : null;
            }
            set
            {
                base[_key] = value;
            }
        }
    }
}
