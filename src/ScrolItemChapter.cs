using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A chapter button in the chapter scroll: thumbnail, label and lock state; a click opens the chapter.
/// </summary>
public class ScrolItemChapter : ScrollItem<StoryChapter>
{
    public override void SetData(object objData)
    {
        data = (StoryChapter)objData;
        GetComponent<Image>().sprite = ScrollManager.dicSpriteChapterThumb[data.name];
        OnLanguageChange();
        RefreshUnlockItemData();
    }

    public override void OnLanguageChange()
    {
        transform.Find("Text").GetComponent<Text>().text = data.name;
    }

    // Only a Free chapter can be opened.
    public override void RefreshUnlockItemData()
    {
        GetComponent<Button>().interactable = data.state == GlobalEnum.ChapterStatus.Free;
    }

    public override void OnClick()
    {
        SceneManager.LoadScene(int.Parse(data.name));
    }
}
