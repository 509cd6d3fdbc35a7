using System;

namespace GridEditor
{
    /// <summary>
    /// Groups a field under the named page of the table editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyPageAttribute : Attribute
    {
        public string m_Page;

        public PropertyPageAttribute(string _page)
        {
            m_Page = _page;
        }
    }
}
