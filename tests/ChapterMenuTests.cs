/*
 * Checks the chapter menu through the stub engine: each test starts the menu with a list of
 * chapter states, opens the chapter scroll and steps EngineLoop frames. It then checks labels,
 * thumbnails, button states, where the ad slot sits, the content's x position, refresh passes,
 * delayed opening, clearing and clicks that load scenes.
 */
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GlobalEnum.ChapterStatus;

public class ChapterMenuTests : EngineTest
{
    /// <summary>
    /// Counts calls to the two refresh methods; the stub engine finds methods by name, private ones
    /// included, so adding this to an object shows how many passes reach it.
    /// </summary>
    class Passes : MonoBehaviour
    {
        public int language, price;
        void OnLanguageChange() { language++; }
        void RefreshUnlockItemData() { price++; }
    }

    static GameObject Open(params GlobalEnum.ChapterStatus[] states)
    {
        var content = Start(states);
        content.GetComponent<ScrollManager>().OpenScroll("Chapter");
        return content;
    }

    [Fact]
    public void ChapterListShowsEachChapterAndPutsTheAdAfterTheLastFree()
    {
        var content = Start(Free, Free, FreeToUnlock, Lock);
        var scrollbar = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        // A nonzero value, so the assertion below shows that OpenScroll resets the scrollbar.
        scrollbar.value = 0.7f;

        content.GetComponent<ScrollManager>().OpenScroll("Chapter");
        Assert.Equal(0, scrollbar.value);
        Assert.Equal(new[] { "1", "2", "3", "4" }, Items().Select(i => i.transform.Find("Text").GetComponent<Text>().text));
        Assert.Equal(new[] { "1", "2", "3", "4" }, Items().Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, true, false, false }, Items().Select(i => i.GetComponent<Button>().interactable));

        EngineLoop.Frame();
        var children = content.transform.Cast<Transform>().ToList();
        // Child 0 is the template, so index 3 puts the ad right after chapter 2, the last Free
        // chapter.
        Assert.Equal("2", children[2].GetComponent<ScrolItemChapter>().data.name);
        Assert.Equal("NativeAd", children[3].name);
        Assert.Equal(-220, content.GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Theory]
    [InlineData(-115f, Free, Free, Lock)]
    [InlineData(-115f, Free, FreeToUnlock, Free)]
    [InlineData(15f, Free, End, Free)]
    public void ScrollToLastTargetsTheLastChapterBeforeLockOrEndOrTheFirstFreeToUnlock(float x, params GlobalEnum.ChapterStatus[] states)
    {
        // x is read right after Open with no frame stepped; the first two rows expect the same
        // position, the third another.
        Assert.Equal(x, Open(states).GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void WithoutTargetTheListDoesNotMove()
    {
        var content = Start(Lock, Free);
        // With Lock first, the assertion below expects this position to survive OpenScroll and a
        // frame.
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(33, 0);
        content.GetComponent<ScrollManager>().OpenScroll("Chapter");
        EngineLoop.Frame();
        Assert.Equal(33, content.GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void RefreshFlagsMakeOnePassEachOverTheItemsButTheTemplate()
    {
        var content = Open(Free, Lock);
        EngineLoop.Frame();
        var item = (Passes)Items()[1].gameObject.AddComponent(typeof(Passes));
        var template = (Passes)content.transform.Find("ButtonEmpty").gameObject.AddComponent(typeof(Passes));
        // Chapter 2 turns Free after its button was built, so the final assertion shows that the
        // refresh pass updates interactable.
        GlobalVariables.storyBook.listChapter[1].state = Free;

        var scroll = content.GetComponent<Scroll>();
        // Raising both flags three times before one frame still gives one pass each on the item
        // and none on the template.
        for (int i = 0; i < 3; i++)
        {
            scroll.refreshLaguage = true;
            scroll.refreshPrice = true;
        }
        EngineLoop.Frame();
        Assert.Equal((1, 1), (item.language, item.price));
        Assert.Equal((0, 0), (template.language, template.price));
        Assert.True(Items()[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void OpenScrollAfterRunsOnlyTheNewestRequestAndAnUnknownNameAddsNoItem()
    {
        var manager = Start(Free, Free).GetComponent<ScrollManager>();
        manager.OpenScrollAfter("Chapter");
        manager.OpenScrollAfter("Settings");
        // Each frame adds half of timeForScrollRefresh, so the delay is reached only at the second
        // frame.
        EngineLoop.Frame(GlobalVariables.timeForScrollRefresh / 2);
        Assert.DoesNotContain("Settings", errors.ToString());

        EngineLoop.Frame(GlobalVariables.timeForScrollRefresh / 2);
        Assert.Contains("Settings", errors.ToString());
        Assert.Empty(Items());
    }

    [Fact]
    public void ClearScrollKeepsTheAdSlotAndTestLeavesBlankButtons()
    {
        var content = Open(Free, Free);
        EngineLoop.Frame();
        var scroll = content.GetComponent<Scroll>();
        scroll.ClearScroll();
        // Destroyed objects go at the end of the frame, and the ad slot is no longer a child
        // either, so only the template remains.
        EngineLoop.Frame();
        Assert.Equal("ButtonEmpty", Assert.Single(content.transform.Cast<Transform>()).name);

        content.GetComponent<ScrollManager>().OpenScroll("Chapter");
        EngineLoop.Frame();
        Assert.Equal(content.transform, GameObject.Find("NativeAd").transform.parent);

        scroll.Test(3);
        EngineLoop.Frame();
        Assert.Equal(new[] { "ButtonEmpty", "ButtonEmpty(Clone)", "ButtonEmpty(Clone)", "ButtonEmpty(Clone)" },
            content.transform.Cast<Transform>().Select(c => c.name));
    }

    [Fact]
    public void ClickLoadsAFreeChapterAndNotALockedOne()
    {
        Open(Free, Free, Lock);
        EngineLoop.Frame();
        // The third chapter is Lock, so its button is not interactable and the click does nothing.
        Items()[2].GetComponent<Button>().OnPointerClick();
        EngineLoop.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Items()[1].GetComponent<Button>().OnPointerClick();
        EngineLoop.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PersistentClickListenerSwitchesOffAndOnWhileOnClickStillRuns()
    {
        var content = Start(Free, Free);
        int calls = 0;
        // Added to the template before OpenScroll; the stub's Instantiate copies persistent
        // listeners into each clone and drops runtime ones.
        UnityEventTools.AddPersistentListener(content.transform.Find("ButtonEmpty").GetComponent<Button>().onClick, () => calls++);
        content.GetComponent<ScrollManager>().OpenScroll("Chapter");
        EngineLoop.Frame();

        var items = Items();
        items[1].setOffOnClickAction(0);
        items[1].setOnOnClickAction(0);
        // The listener was switched off and back on, so it runs once; this click also requests
        // scene 2.
        items[1].GetComponent<Button>().OnPointerClick();
        Assert.Equal(1, calls);

        items[0].setOffOnClickAction(0);
        items[0].GetComponent<Button>().OnPointerClick();
        // The second click replaces the pending index with 1 before the frame loads it, so scene 1
        // becomes active even though the listener stayed off.
        EngineLoop.Frame();
        Assert.Equal(1, calls);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
