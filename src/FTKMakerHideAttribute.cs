using System;

/// <summary>
/// Marks a quest field the quest maker does not show.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class FTKMakerHideAttribute : Attribute
{
}
