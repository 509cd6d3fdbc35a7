// Stands in for Full Inspector's InspectorButton: marks a method as an editor button.
using System;

namespace FullInspector
{
    [AttributeUsage(AttributeTargets.Method)]
    public class InspectorButtonAttribute : Attribute
    {
    }
}
