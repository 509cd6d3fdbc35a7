/// <summary>
/// A story object of the adventure's quest hierarchy, kept in the scene as a child of its parent quest.
/// </summary>
public class StoryEventBase : FullInspector.BaseBehavior
{
}
