using System;

/// <summary>
/// A story event object; its Event entries describe what happens when a quest reaches one of its moments.
/// </summary>
public class StoryEvent : StoryEventBase
{
    [Serializable]
    public class Event
    {
    }
}
