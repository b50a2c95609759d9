using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the menu scene that Unity would load from its scene file.
/// </summary>
public class MenuScene
{
    static readonly string[] effects = { "Clock", "Phone", "Bell", "Money", "Calling", "DoorKnock", "DoorBell",
        "DoorOpen", "PhoneSMS", "WriteOnPaper", "ThrowPaper", "Pistaljka", "KosNavijaci", "Kiss", "Samar",
        "PhotoCamera", "BrokenBottle", "AutoSirena", "AutoStart", "KucanjeCasa", "PucketanjeGrancica", "Rezanje",
        "PPA", "JumpWater", "GlassOnTable", "DoorBoom", "Sampanjac", "Aplauz", "PlaneTurbulance", "FairyDust",
        "Click_Interface", "Click_Choiceser", "Click_Next" };

    /// <summary>
    /// Fills the story book with one chapter per state, then loads the scene: objects are built
    /// inactive and woken together, as a scene load does.
    /// </summary>
    public static void Build(params GlobalEnum.ChapterStatus[] states)
    {
        GlobalVariables.storyBook = new StoryBook();
        var thumbs = new Sprite[states.Length];
        for (int i = 0; i < states.Length; i++)
        {
            var chapter = new StoryChapter { name = (i + 1).ToString(), state = states[i] };
            GlobalVariables.storyBook.listChapter.Add(chapter);
            thumbs[i] = new Sprite { name = chapter.name };
        }

        var canvas = Add(null, "Canvas", typeof(AudioSource), typeof(NativeManager));
        var nativeAd = Add(canvas, "NativeAd");
        nativeAd.SetActive(false);
        canvas.GetComponent<NativeManager>().nativeAd = nativeAd;

        var panel = Add(canvas, "Panel", typeof(AudioSource));
        var view = Add(panel, "ScrollView", typeof(ScrollRect));
        view.GetComponent<ScrollRect>().horizontalScrollbar = Add(view, "Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();

        var content = Add(view, "Content", typeof(Scroll), typeof(ScrollManager), typeof(HorizontalLayoutGroup));
        content.GetComponent<ScrollManager>().spriteChapterThumb = thumbs;
        var layout = content.GetComponent<HorizontalLayoutGroup>();
        layout.spacing = 5;
        layout.padding.left = 10;

        var template = Add(content, "ButtonEmpty", typeof(Button), typeof(Image));
        template.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        Add(template, "Text", typeof(Text));

        var sound = Add(null, "SoundManager", typeof(SoundManager));
        foreach (var effect in effects)
            Add(sound, effect, typeof(AudioSource));

        canvas.SetActive(true);
        sound.SetActive(true);
    }

    // A root is created inactive; a child is placed under its parent before it gets components.
    static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        var gameObject = new GameObject(name, typeof(RectTransform));
        if (parent == null)
            gameObject.SetActive(false);
        else
            gameObject.transform.SetParent(parent.transform);
        foreach (var component in components)
            gameObject.AddComponent(component);
        return gameObject;
    }
}
