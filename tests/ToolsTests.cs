/*
 * Tests the BLCinematicTools mod through the host. xUnit builds a new ToolsTests for each test, so
 * the constructor's Host.Load gives every test a fresh scene, menu and mod. The tests drive the
 * mod with the same text commands as the console loop and then inspect the in-memory scene. The
 * live camera is looked up by name among the active scene objects.
 */
using SLZ.VRMK;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

public class ToolsTests
{
    public ToolsTests() => Host.Load();

    private static Camera LiveCamera() => GameObject.Find("CineTools_Camera").GetComponent<Camera>();

    [Fact]
    public void LoadBuildsTheMenu()
    {
        Assert.Equal("Cinematic Tools\n  Custom Camera\n    Field of View: 90 (0 to 180)\n    Spawn Camera\n    Destroy Camera\n"
            + "  Clone Avatar\n    Capture Delay: 1 (0 to 999)\n    Dupe Avatar\n", Host.Menu());
    }

    [Fact]
    public void SpawnCameraReplacesTheCameraAtTheHead()
    {
        // Spawning twice with a move in between checks that the second camera replaces the first:
        // Find would return the older one at the old head position if it were still active.
        Host.Run("Spawn Camera", "move 1 2 3", "Spawn Camera");
        Camera cam = LiveCamera();
        Assert.Equal((new Vector3(1, 2, 3), new Quaternion(0, 0.6f, 0, 0.8f), 90f, 100f, 0.01f, 10000f, StereoTargetEyeMask.None, false,
            DepthTextureMode.Depth | DepthTextureMode.MotionVectors),
            (cam.transform.position, cam.transform.rotation, cam.fieldOfView, cam.depth, cam.nearClipPlane, cam.farClipPlane, cam.stereoTargetEye,
            cam.gameObject.GetComponent<UniversalAdditionalCameraData>().allowXRRendering, cam.depthTextureMode));
    }

    [Fact]
    public void FieldOfViewSetsTheLiveCameraAndLaterOnes()
    {
        Host.Run("Spawn Camera", "Field of View +");
        Assert.Equal(91f, LiveCamera().fieldOfView);
        Host.Run("Spawn Camera");
        Assert.Equal(91f, LiveCamera().fieldOfView);
    }

    [Fact]
    public void DestroyCameraRemovesIt()
    {
        Host.Run("Spawn Camera", "Destroy Camera");
        Assert.Null(GameObject.Find("CineTools_Camera"));
    }

    [Fact]
    public void DupeAvatarCopiesTheAvatarOnceTheDelayJustSetHasRunOut()
    {
        var output = new StringWriter();
        // Console output is captured so that the mod's log line can be checked.
        Console.SetOut(output);
        // "Capture Delay +" raises the delay from 1 to 2 seconds, so after "wait 2" (100 frames)
        // no clone exists yet, and one more second produces it.
        Host.Run("Capture Delay +", "Dupe Avatar", "wait 2");
        Assert.Null(GameObject.Find("Avatar(Clone)"));
        Host.Run("wait 1");
        Transform copy = Assert.Single(GameObject.scene, obj => obj.name == "Avatar(Clone)").transform;
        Assert.Equal((new Vector3(2, 0, 3), new Quaternion(0, 1, 0, 0)), (copy.position, copy.rotation));
        Assert.False(GameObject.Find("[RigManager (Blank)]").GetComponent<PlayerAvatarArt>().hairShown);
        Assert.Contains("[BLCinematicTools] Found: Avatar avatar and instantiated!", output.ToString());
    }
}
