using System;
using System.IO;
using Ads;
using Billing;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test has its own fresh PlayerPrefs file, an unpaid store, a ready video and its own
/// captured output.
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

    protected static int Int(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }
}
