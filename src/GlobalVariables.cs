/// <summary>
/// Game-wide settings and the story being played.
/// </summary>
public static class GlobalVariables
{
    public static float timeForScrollRefresh = 0.5f;
    public static StoryBook storyBook = new StoryBook();

    /// <summary>
    /// Scene index of the last Free chapter, 0 (the menu) when none is free.
    /// </summary>
    public static int GetLastUnlockSceneIndex()
    {
        int index = 0;
        foreach (StoryChapter item in storyBook.listChapter)
        {
            if (item.state == GlobalEnum.ChapterStatus.Free)
                index = int.Parse(item.name);
        }
        return index;
    }
}
