using System;

namespace GridEditor
{
    /// <summary>
    /// Marks a string field that must name the given field of an entry in another table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LookupStringAttribute : Attribute
    {
        public Type m_Table;
        public string m_Field;
        public bool m_AllowEmpty;

        public LookupStringAttribute(Type _table, string _field, bool _allowEmpty)
        {
            m_Table = _table;
            m_Field = _field;
            m_AllowEmpty = _allowEmpty;
        }
    }
}
