using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-ins hold static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs and a freshly loaded scene, as the start builds it.</summary>
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest(int scene)
    {
        PlayerPrefs.DeleteAll();
        Advertisement.NextResult = ShowResult.Finished;
        Console.SetOut(output);
        Program.Setup();
        Load(scene);
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Player.RunFrame();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>How often the game and the stand-ins printed this.</summary>
    protected int Printed(string text) => output.ToString().Split(text).Length - 1;
}
