/// <summary>
/// Enums shared by the story and the menus.
/// </summary>
public class GlobalEnum
{
    // Free is an unlocked chapter.
    public enum ChapterStatus { Free, FreeToUnlock, Lock, End }
}
