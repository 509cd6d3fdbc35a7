/*
 * Tests of the host title scene: Program.Main run against a scripted console, setting the title
 * for a season through the shell, camera shake, and frame capture. Each test starts from
 * Scene.Title or Scene.Empty, so engine state and the data folder are fresh.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleSceneTests
{
    /// <summary>
    /// Standard input supplies an unknown command and then quit. Main must return 0, and its output
    /// must show the Prepare to Die label and the command list. The console streams are restored in
    /// finally so that later tests write to the real console.
    /// </summary>
    [Fact]
    public void HostStartsIntoTheTitleScene()
    {
        Scene.Empty();
        TextWriter stdout = System.Console.Out;
        TextReader stdin = System.Console.In;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        System.Console.SetIn(new StringReader("bogus\nquit\n"));
        try
        {
            Assert.Equal(0, Program.Main(new[] { "--data", Application.persistentDataPath }));
        }
        finally
        {
            System.Console.SetOut(stdout);
            System.Console.SetIn(stdin);
        }
        Assert.Contains("uiStartGame/m_PrepareToDie/Label: \"Prepare to Die\"", output.ToString());
        Assert.Contains("commands:", output.ToString());
        Assert.NotNull(ContinueFSMManager.Instance);
    }

    [Fact]
    public void SetForTitleFromTheHostShowsTheSeasonsDioramaAndMaterial()
    {
        Scene.Title();
        // The returned change list reports Ground with the GroundXmas material and DioramaNormal
        // on a line starting with a minus sign.
        string changes = new Shell().Execute("SelectScreenCamera SetForTitle Xmas");
        Assert.Contains("* SelectScreenCamera/m_TitleSet/Ground: [GroundXmas]", changes);
        Assert.Contains("- SelectScreenCamera/m_TitleSet/DioramaNormal", changes);
        Assert.True(Shell.Find("SelectScreenCamera/m_TitleSet/DioramaXmas").activeInHierarchy);
        Assert.False(Shell.Find("SelectScreenCamera/m_TitleSet/StoneHeroBase0").activeSelf);
        Assert.Same(SelectScreenCamera.Instance.GetComponent<Camera>(), SelectScreenCamera.Instance.m_Camera);
    }

    /// <summary>
    /// Shake level 1 must keep the camera within that level's magnitude on x and leave z untouched.
    /// It must also move the camera more than 0.01 at some frame. Pausing holds the camera still
    /// for a frame, and running one more full duration returns it exactly to (1, 2, 3).
    /// </summary>
    [Fact]
    public void CameraShakeMovesTheCameraForTheLevelsTimeAndPutsItBack()
    {
        Scene.Title();
        Camera cam = Camera.main;
        cam.transform.position = new Vector3(1, 2, 3);
        CameraShakeManager shake = cam.GetComponent<CameraShakeManager>();
        CameraShakeManager.CameraShakeInfo level = shake.m_CameraShakeLevels[1];
        shake.CameraShake(1, cam);
        float moved = 0;
        // Stopping two steps before the duration keeps every checked frame inside the shake,
        // before the position can be restored.
        for (float t = 0; t < level.m_Duration - Time.Step * 2; t += Time.Step)
        {
            EngineLoop.RunFrame();
            Vector3 d = cam.transform.position - new Vector3(1, 2, 3);
            Assert.Equal(0.0f, d.z, 4);
            Assert.InRange(Mathf.Abs(d.x), 0, level.m_Magnitude);
            moved = Mathf.Max(moved, d.magnitude);
        }
        Assert.True(moved > 0.01f);

        uiOptionsMenu.Instance.IsPaused = true;
        Vector3 held = cam.transform.position;
        EngineLoop.RunFrame();
        Assert.Equal(held, cam.transform.position);
        uiOptionsMenu.Instance.IsPaused = false;

        EngineLoop.RunSeconds(level.m_Duration);
        Assert.Equal(new Vector3(1, 2, 3), cam.transform.position);
    }

    /// <summary>
    /// Shake level 2 has no end and still moves the camera after three seconds. Disabling the
    /// camera returns it to the origin within two frames.
    /// </summary>
    [Fact]
    public void EndlessShakeRunsUntilTheCameraIsDisabled()
    {
        Scene.Title();
        Camera cam = Camera.main;
        cam.GetComponent<CameraShakeManager>().CameraShakeIndef(2, cam);
        EngineLoop.RunSeconds(3);
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        cam.enabled = false;
        EngineLoop.RunFrames(2);
        Assert.Equal(Vector3.zero, cam.transform.position);
    }

    /// <summary>
    /// Build(true) turns capture on, so three frames produce a0000.png through a0002.png in the
    /// data folder's Capture subfolder. Clearing m_StartCapture stops any further files.
    /// </summary>
    [Fact]
    public void CapturingWritesNumberedPngFilesToTheScriptsFolder()
    {
        string data = Scene.Empty();
        TitleScene.Build(true);
        EngineLoop.RunFrames(3);
        string[] files = Directory.GetFiles(Path.Combine(data, "Capture")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        Assert.Equal(new[] { "a0000.png", "a0001.png", "a0002.png" }, files);
        byte[] png = File.ReadAllBytes(Path.Combine(data, "Capture", "a0000.png"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
        // In a PNG, bytes 16 to 19 hold the IHDR width as a big-endian 32-bit integer, so the
        // captured frame is 640 pixels wide.
        Assert.Equal(640, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        Camera.main.GetComponent<CaptureFrame>().m_StartCapture = false;
        EngineLoop.RunFrame();
        Assert.Equal(3, Directory.GetFiles(Path.Combine(data, "Capture")).Length);
    }
}
