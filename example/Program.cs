/*
 * Drives the menu from the command line: the arguments become chapter states, the scene is built
 * and stepped through EngineLoop frames, the sound setting is toggled and the chapter list is
 * opened after a delay. It prints each chapter button and where the ad slot sits among them, then
 * clicks the first Free chapter and prints the scene that was loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the menu as Unity and the player would: one chapter state per argument
/// (Free, FreeToUnlock, Lock, End), then the sound button, the chapter list and a click.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        // Enum.Parse is case-sensitive and throws for any word other than the four state names;
        // with no arguments the story book is empty.
        MenuScene.Build(args.Select(Enum.Parse<GlobalEnum.ChapterStatus>).ToArray());
        EngineLoop.Frame();

        Console.WriteLine("Sound setting read at start: " + (SoundManager.soundOn ? "on" : "off"));
        SoundManager.SoundSwitch();
        Console.WriteLine("Sound button pressed, saved: " + (SoundManager.soundOn ? "on" : "off"));

        var content = GameObject.Find("Content");
        content.GetComponent<ScrollManager>().OpenScrollAfter("Chapter");
        EngineLoop.Frame(GlobalVariables.timeForScrollRefresh);
        EngineLoop.Frame();

        ScrolItemChapter first = null;
        string last = "the template";
        foreach (Transform child in content.transform)
        {
            var item = child.GetComponent<ScrolItemChapter>();
            // The template button and the ad slot carry no ScrolItemChapter, so item is null for
            // them.
            if (item != null)
            {
                Console.WriteLine("Chapter " + item.data.name + ": label \"" + child.Find("Text").GetComponent<Text>().text
                    + "\", " + item.data.state + ", interactable " + child.GetComponent<Button>().interactable);
                last = "chapter " + item.data.name;
                if (first == null && item.data.state == GlobalEnum.ChapterStatus.Free)
                    first = item;
            }
            else if (child.name == "NativeAd")
                Console.WriteLine("Native ad slot after " + last);
        }
        Console.WriteLine("Content x: " + content.GetComponent<RectTransform>().anchoredPosition.x);

        if (first == null)
        {
            Console.WriteLine("No Free chapter to open.");
            return;
        }
        Console.WriteLine("Click on chapter " + first.data.name);
        first.GetComponent<Button>().OnPointerClick();
        // LoadScene only records the index and this Frame performs the load, so the active scene
        // must be read after it.
        EngineLoop.Frame();
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().buildIndex);
    }
}
