/*
 * Gives every table row its string id, m_ID, which the tables parse into keys.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class GEDataBase
    {
        public string m_ID;
    }
}
