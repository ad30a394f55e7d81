using System.IO;
using UnityEngine;
using Xunit;

static class TestRun
{
    // the player's saved data of a test run lives in a folder of its own, and the game's server is on this machine
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-tests").FullName, "playerprefs.json");
        AppSetting.server = "http://127.0.0.1:9/";   // never the code's own address, even where a test starts no server
    }
}

// The game's own scripts on the engine stand-in: messages, the frame loop and its clock.
public class EngineTests
{
    [Fact]
    public void DampFollowerCatchesUpWithItsMovedParentThroughTheFrameLoop()
    {
        AnimDampFollowPosition follower = null;
        GameObject leader = null;
        Engine.Load(() =>
        {
            leader = new GameObject("leader");
            follower = new GameObject("follower").AddComponent<AnimDampFollowPosition>();
            follower.gameObject.transform.position = new Vector3(2, 0, 0);
            follower.parentTransform = leader.transform;
        });
        leader.transform.position = new Vector3(10, 5, 0);
        Engine.Step();
        Assert.True(follower.transform.position.x < 12f, "it moves over time, not at once");
        Engine.Run(2f);
        Assert.Equal(new Vector3(12, 5, 0), follower.transform.position);
    }
}
