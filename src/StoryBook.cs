using System.Collections.Generic;

/// <summary>
/// The chapters of the story in reading order.
/// </summary>
public class StoryBook
{
    public List<StoryChapter> listChapter = new List<StoryChapter>();
}
