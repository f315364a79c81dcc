using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in and PlayerPrefs are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new scene with PlayerPrefs cleared, no key held and an ad ready, and drives it as
// the host does: frames, the horizontal axis, contacts and button clicks.
public abstract class SceneTest
{
    protected SceneTest()
    {
        // PlayerPrefs keeps keys across scenes and tests, and the scripts read coins, cars and
        // challenges from it at start.
        PlayerPrefs.DeleteAll();
        Input.SetAxis("Horizontal", 0);
        Advertisement.noAdReady = false;
    }

    // The scene after its first frame, where the scripts start.
    protected static Scene NewScene()
    {
        Scene scene = new Scene();
        // Scripts start on the first frame, so tests see their loaded state.
        scene.Step();
        return scene;
    }

    // Moves the car there and runs a frame, so that the physics reports what it touches and leaves.
    protected static void Place(Scene scene, float x, float z)
    {
        scene.car.transform.position = new Vector3(x, 0, z);
        scene.Step();
    }
}
