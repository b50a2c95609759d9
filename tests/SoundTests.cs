/*
 * Tests the static SoundManager: the sound setting is stored in PlayerPrefs and read again after a
 * reset, effects play only while sound is on, and a scene load stops ringing effects but keeps one
 * manager.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests : EngineTest
{
    static AudioSource Source(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>();
    }

    [Fact]
    public void SoundSettingIsSavedAtOnceAndReadAtTheNextStart()
    {
        // With no prefs file, the first Start is expected to default sound to on and store 1.
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Start();
        Assert.True(SoundManager.soundOn);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));

        SoundManager.SoundSwitch();
        Assert.False(Source("Canvas").enabled);
        Assert.False(Source("Panel").enabled);

        // The field is set back to true, so the restart must take the saved value from
        // PlayerPrefs.
        SoundManager.soundOn = true;
        EngineLoop.Reset();
        Start();
        Assert.False(SoundManager.soundOn);
        Assert.False(Source("Canvas").enabled);
    }

    [Fact]
    public void SoundActionPlaysEffectsOnlyWithSoundOnAndMusicFromResources()
    {
        Start();
        SoundManager.SoundOff();
        SoundManager.SoundAction("Phone");
        Assert.False(Source("Phone").isPlaying);

        SoundManager.SoundOn();
        SoundManager.SoundAction("Phone");
        Assert.True(Source("Phone").isPlaying);
        SoundManager.SoundStopAction("Phone");
        Assert.False(Source("Phone").isPlaying);

        // Music plays on the Canvas source, here with a clip named ZurkaMusic.
        SoundManager.SoundAction("PartyMusic");
        Assert.Equal("ZurkaMusic", Source("Canvas").clip.name);
        Assert.True(Source("Canvas").isPlaying);

        // Unknown names are reported to Console.Error, which the base class captures.
        SoundManager.SoundAction("NoSuchSound");
        Assert.Contains("NoSuchSound", errors.ToString());
    }

    [Fact]
    public void SceneLoadKeepsOneSoundManagerAndStopsRingingEffectsAndStopWorksWithSoundOff()
    {
        Start();
        var manager = GameObject.Find("SoundManager");
        SoundManager.SoundOn();
        var names = new[] { "Bell", "Clock", "Phone", "Calling", "Kiss" };
        foreach (var name in names)
            SoundManager.SoundAction(name);
        var sources = names.Select(Source).ToList();

        SceneManager.LoadScene(1);
        EngineLoop.Frame();
        Assert.Null(GameObject.Find("Canvas"));
        // Of the five, only Kiss is expected to still be playing after the load.
        Assert.Equal(new[] { false, false, false, false, true }, sources.Select(s => s.isPlaying));
        SoundManager.SoundOff();
        SoundManager.SoundStopAction("Kiss");
        Assert.False(sources[4].isPlaying);

        MenuScene.Build();
        // Rebuilding the menu must leave exactly the one manager found before the load.
        var left = Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SoundManager)));
        Assert.Equal(manager, ((Component)left).gameObject);
    }
}
