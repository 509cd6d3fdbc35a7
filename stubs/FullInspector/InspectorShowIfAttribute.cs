// Stands in for Full Inspector's InspectorShowIf: shows a field in the editor while the named member is true.
using System;

namespace FullInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InspectorShowIfAttribute : Attribute
    {
        public InspectorShowIfAttribute(string _conditionalMemberName)
        {
        }
    }
}
