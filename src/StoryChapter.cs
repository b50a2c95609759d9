/// <summary>
/// One chapter of the story; its name is its number, which is also its scene's build index.
/// </summary>
public class StoryChapter
{
    public string name;
    public GlobalEnum.ChapterStatus state;
}
