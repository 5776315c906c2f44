using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a run of its own, on a PlayerPrefs file of its own, through the scene as the start builds it.
public abstract class SceneTest
{
    protected SceneTest() => PlayerPrefs.filePath = Path.GetTempFileName();

    // The scene after its first two frames, as the start shows it.
    protected static Scene Run(string cameras = "USB Camera;ZalveRel HD", string terms = "Be kind.")
    {
        Scene.Attach(cameras);
        Scene scene = new Scene(terms);
        Scene.Wait(0.2f);
        return scene;
    }

    protected static Scene Agreed(string cameras = "USB Camera;ZalveRel HD")
    {
        Scene scene = Run(cameras);
        Assert.True(Scene.Click("Agree"));
        return scene;
    }

    protected static string[] Labels(GameObject panel) => panel.transform.Cast<Transform>().Select(Scene.Label).ToArray();
}
