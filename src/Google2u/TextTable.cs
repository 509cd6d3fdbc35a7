using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    /// <summary>
    /// A text table whose rows are loaded by id from the data file named after the table.
    /// </summary>
    public abstract class TextTable : IGoogle2uDB
    {
        readonly Dictionary<string, TextRow> m_Rows = new Dictionary<string, TextRow>();

        protected TextTable()
        {
            foreach (TextRow row in Resources.Load<List<TextRow>>("Google2u/" + GetType().Name) ?? new List<TextRow>())
            {
                m_Rows[row._ID] = row;
            }
        }

        public IGoogle2uRow GetGenRow(string _id)
        {
            TextRow row;
            return _id != null && m_Rows.TryGetValue(_id, out row) ? row : null;
        }
    }
}
