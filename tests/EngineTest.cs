/*
 * Shared test base: the constructor captures Console.Error and calls EngineLoop.Reset, Start
 * builds the menu scene from the given chapter states and runs one frame, and Items gathers the
 * chapter items under Content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program anew in the example's menu scene; errors logged are kept.
/// </summary>
public abstract class EngineTest
{
    protected readonly StringWriter errors = new StringWriter();

    protected EngineTest()
    {
        Console.SetError(errors);
        EngineLoop.Reset();
    }

    protected static GameObject Content => GameObject.Find("Content");

    protected static GameObject Start(params GlobalEnum.ChapterStatus[] states)
    {
        MenuScene.Build(states);
        EngineLoop.Frame();
        return Content;
    }

    protected static List<ScrolItemChapter> Items()
    {
        // Children without a ScrolItemChapter are skipped.
        return Content.transform.Cast<Transform>().Select(c => c.GetComponent<ScrolItemChapter>()).Where(i => i != null).ToList();
    }
}
