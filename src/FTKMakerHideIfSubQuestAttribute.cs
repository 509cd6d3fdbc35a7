using System;

/// <summary>
/// Marks a quest field the quest maker does not show on a sub-quest.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class FTKMakerHideIfSubQuestAttribute : Attribute
{
}
