using System;
using System.IO;
using System.Reflection;
using Ads;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test has its own fresh PlayerPrefs file, an unpaid store, a ready video and its own
/// captured output, and plays the example's menu scene as a player does.
/// </summary>
public abstract class MenuTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected MenuTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Console.SetOut(output);
        Store.AnswersPaid = false;
        AdNetwork.RewardedVideoReady = true;
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Do(command);
        }
    }

    protected static string Screen()
    {
        return Player.Describe();
    }

    protected static int Int(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    protected static Transform Popup()
    {
        return GameObject.Find("Popup").transform;
    }

    /// <summary>
    /// The open popup's title, or null when none is open.
    /// </summary>
    protected static string PopupTitle()
    {
        return Player.IsPopupOpen() ? Popup().Find("Title").GetComponent<Text>().text : null;
    }

    protected static float Alpha(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<CanvasGroup>().alpha;
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// A private field of a script, as the scene set it.
    /// </summary>
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }
}
