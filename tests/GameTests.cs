/*
 * Plays the game as a user at the console would. Most tests load the scene through Program, drive
 * it with typed commands, Engine frames or input set by hand, and then check the objects, the
 * state lines or the logged errors. The scene's objects, input, time scale, screen size and saved
 * preferences are all static, so parallel runs are turned off and some tests put back what they
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the program does and plays it with typed commands.
public class GameTests
{
    // Runs the typed commands and returns what the game printed.
    static string Play(params string[] lines)
    {
        // Standard error goes into the same text, so errors logged with Debug.LogError can be
        // checked too.
        StringWriter output = new StringWriter();
        TextWriter standardOutput = Console.Out, standardError = Console.Error;
        Console.SetOut(output);
        Console.SetError(output);
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        Console.SetOut(standardOutput);
        Console.SetError(standardError);
        return output.ToString();
    }

    [Fact]
    public void StartShowsTheInstructionsScreenWithThreeBoxes()
    {
        Program.Load();
        Assert.Equal(GameStates.INSTRUCTIONS, GameController.obj.GameState);
        Assert.True(Refs.obj.InstructionsScreen.activeSelf && Refs.obj.HelpInstructionsPanel.activeSelf);
        Assert.Equal(GameController.TITLE, Refs.obj.TitleText.text);
        Assert.Equal(GameController.INSTRUCTIONS, Refs.obj.InstructionsText.text);
        Assert.StartsWith("This game was made by Sam Sample", Refs.obj.CreditsText.text);
        Assert.Equal(3, GameController.obj.Targets.Count);
        Assert.All(GameController.obj.Targets, t => Assert.True(Mathf.Abs(t.transform.position.x) <= 775 && Mathf.Abs(t.transform.position.y) <= 375));
        Assert.Equal(Color.blue, Camera.main.backgroundColor);
        // The volume is whatever the preferences file holds, and the volume test leaves that at
        // 0.25, so the value is read rather than fixed.
        float saved = PlayerPrefs.GetFloat("Volume", 1);
        Assert.Equal(saved, Refs.obj.VolumeSlider.value);
        Assert.All(Object.FindObjectsOfType(typeof(AudioSource)), source => Assert.Equal(saved, ((AudioSource)source).volume));
    }

    [Fact]
    public void ClosingTheInstructionsStartsPlayAndOpeningThemGoesBack()
    {
        Program.Load();
        Play("GameController.INPUT_CloseInstructions()");
        Assert.Equal(GameStates.PLAYING, GameController.obj.GameState);
        Assert.True(Refs.obj.GameButtons.activeSelf && Refs.obj.ScoreDisplay.activeSelf && !Refs.obj.InstructionsScreen.activeSelf);
        Play("GameController.INPUT_OpenInstructions()");
        Assert.Equal(GameStates.INSTRUCTIONS, GameController.obj.GameState);
        Assert.True(Refs.obj.InstructionsScreen.activeSelf && !Refs.obj.GameButtons.activeSelf);
    }

    [Fact]
    public void EachHelpTabOpensItsPanelAloneAndAnUnknownOneLogsAnError()
    {
        Program.Load();
        GameObject[] panels = { Refs.obj.HelpInstructionsPanel, Refs.obj.HelpCreditsPanel, Refs.obj.HelpSettingsPanel, Refs.obj.HelpControlsPanel };
        Button[] tabs = { Refs.obj.HelpInstructionsButton, Refs.obj.HelpCreditsButton, Refs.obj.HelpSettingsButton, Refs.obj.HelpControlsButton };
        string[] ids = { "INSTRUCTIONS", "CREDITS", "SETTINGS", "CONTROLS" };
        for (int i = 0; i < ids.Length; i++)
        {
            Play("GameController.INPUT_OpenHelpPanel(" + ids[i] + ")");
            // The expected flags come from the index: for CREDITS (i 1), only the second panel is
            // open and every tab but the second can be clicked.
            Assert.Equal(ids.Select((id, j) => i == j), panels.Select(p => p.activeSelf));
            Assert.Equal(ids.Select((id, j) => i != j), tabs.Select(t => t.interactable));
        }
        // An unknown name logs an error and leaves all panels shut.
        Assert.Contains("Unknown help panel identifier: SCORES", Play("GameController.INPUT_OpenHelpPanel(SCORES)"));
        Assert.All(panels, panel => Assert.False(panel.activeSelf));
    }

    [Fact]
    public void JKAndLTurnTheirJointsOneStepAPressOnlyWhilePlaying()
    {
        Program.Load();
        // The first three taps come before play and are ignored. Then J twice, K once and L three
        // times give 30, 15 and 45 degrees.
        Play("J K L", "GameController.INPUT_CloseInstructions()", "J 2", "K", "L 3");
        ArmJoint[] joints = (ArmJoint[])Object.FindObjectsOfType(typeof(ArmJoint));
        Assert.Equal(new float[] { 30, 15, 45 }, joints.Select(j => j.transform.localRotation.eulerAngles.z));
        Clamp clamp = (Clamp)Object.FindObjectsOfType(typeof(Clamp))[0];
        // With the base at 30, the elbow sits 400 out at 30 degrees and the wrist 300 further at
        // 45. The clamp points at 90 degrees, so it adds no x: 346.4 + 212.1 = 558.5.
        Assert.Equal(400 * Math.Cos(Math.PI / 6) + 300 * Math.Cos(Math.PI / 4), clamp.transform.position.x, 2);

        // J held over two frames counts as one press: 30 + 15 = 45, not 60.
        Input.keys.Add(KeyCode.J);
        Engine.Frame();
        Engine.Frame();
        Input.keys.Clear();
        Assert.Equal(45, joints[0].transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void TheClampCarriesABoxIntoTheSiphonToScoreOrDropsItElsewhere()
    {
        Program.Load();
        Clamp clamp = (Clamp)Object.FindObjectsOfType(typeof(Clamp))[0];
        Play("GameController.INPUT_CloseInstructions()", "Space");
        Assert.Null(clamp.Carrying);

        Target box = GameController.obj.Targets[0];
        // The box is put on the clamp so the next Space picks it up; J then turns the arm and the
        // box keeps the clamp's height.
        box.transform.position = clamp.transform.position;
        Play("Space", "J");
        Assert.Same(box, clamp.Carrying);
        Assert.Equal(clamp.transform.position.y, box.transform.position.y, 2);

        // Dropped away from the siphon, the box goes back under TargetParent.
        Play("Space");
        Assert.Null(clamp.Carrying);
        Assert.Same(GameController.obj.TargetParent, box.transform.parent);

        // Picks the box up again where it fell. The base has now turned 6 steps (90 degrees) and
        // the wrist 12 (180), so the clamp lands at (0, 450), where the siphon is. The drop
        // scores, removes the box and leaves three boxes.
        Play("Space", "J 5", "L 12", "Space");
        Assert.Equal(1, GameController.obj.Score);
        Assert.DoesNotContain(box.gameObject, Engine.Objects);
        Assert.Equal(3, GameController.obj.Targets.Count);
    }

    [Fact]
    public void TheScoreIsShownInTheScoreFormat()
    {
        Program.Load();
        // Score 7 under the format "000" shows as 007.
        Play("GameController.ScoreFormat=000", "GameController.Score=7", "GameController.INPUT_CloseInstructions()");
        Assert.Equal("007", Refs.obj.ScoreText.text);
    }

    [Fact]
    public void PausingStopsTimeTheArmAndTheClamp()
    {
        Program.Load();
        Play("GameController.INPUT_CloseInstructions()", "GameController.INPUT_PauseGame()");
        Assert.True(GameController.obj.GameState == GameStates.PAUSED && Time.timeScale == 0 && Refs.obj.PauseScreen.activeSelf);
        // The box is moved to the clamp's start at (950, 0). While paused, J and Space leave the
        // clamp there with nothing carried.
        GameController.obj.Targets[0].transform.position = new Vector3(950, 0, 0);
        Assert.Contains("clamp (950, 0, 0) carrying nothing", Play("J", "Space"));
        Play("GameController.INPUT_UnpauseGame()");
        Assert.True(GameController.obj.GameState == GameStates.PLAYING && Time.timeScale == 1 && !Refs.obj.PauseScreen.activeSelf);
    }

    [Fact]
    public void TheVolumeSliderSetsEverySourceAndIsKeptForTheNextStart()
    {
        Program.Load();
        // The settings panel must be open first, since the slider sits inside it and hidden
        // objects can't be reached.
        Play("GameController.INPUT_OpenHelpPanel(SETTINGS)", "VolumeSlider.value=0.25", "GameController.INPUT_SetVolume()");
        Assert.All(Object.FindObjectsOfType(typeof(AudioSource)), source => Assert.Equal(0.25f, ((AudioSource)source).volume));
        // A fresh load reads the saved volume back from the preferences file.
        Program.Load();
        Assert.Equal(0.25f, Refs.obj.VolumeSlider.value);
    }

    [Fact]
    public void TouchInputShowsButtonsThatTurnTheirJoints()
    {
        Program.Load();
        // Indicator texts come in creation order: base, elbow, wrist.
        Assert.Equal(new[] { "Turn base", "Turn elbow", "Turn wrist" }, Object.FindObjectsOfType(typeof(ControlIndicator)).Select(c => ((ControlIndicator)c).GetComponent<Text>().text));
        // With touch input off, the buttons are hidden even with the settings panel open.
        Assert.Contains("ButtonK is not shown", Play("GameController.INPUT_OpenHelpPanel(SETTINGS)", "ButtonK.INPUT_Press()"));
        Play("TouchInputToggle.isOn=true", "GameController.INPUT_ToggleTouchInput()", "GameController.INPUT_CloseInstructions()");
        // One press turns the elbow 15 degrees. The wrist moves to (689.8, 77.6), and the clamp
        // moves 250 further along 15 degrees to (931.3, 142.4).
        Assert.Contains("clamp (931.3, 142.4, 0)", Play("ButtonK.INPUT_Press()"));
    }

    [Fact]
    public void RestartBuildsTheSceneAgain()
    {
        Program.Load();
        // Restarting from pause puts the score and time scale back to their start values. The old
        // scene's objects are gone, so only one GameController is found.
        Play("GameController.INPUT_CloseInstructions()", "GameController.Score=5", "GameController.INPUT_PauseGame()", "GameController.INPUT_Restart()");
        Assert.True(GameController.obj.Score == 0 && Time.timeScale == 1);
        Assert.Equal(3, GameController.obj.Targets.Count);
        Assert.Single(Object.FindObjectsOfType(typeof(GameController)));
    }

    [Fact]
    public void TheHostOpensTheLinksAndQuits()
    {
        StringWriter output = new StringWriter();
        TextWriter standardOutput = Console.Out;
        Console.SetOut(output);
        // Main reads these lines, and the quit command sets Engine.Quit, so the last line is never
        // run and no PLAYING state is printed.
        Console.SetIn(new StringReader("GameController.INPUT_OpenTwitter()\nGameController.INPUT_OpenRenvaVel()\nGameController.INPUT_OpenJam()\nGameController.INPUT_QuitGame()\nGameController.INPUT_CloseInstructions()\n"));
        Program.Main();
        Console.SetOut(standardOutput);
        // Engine.Quit is static and would stop any later Main at once.
        Engine.Quit = false;
        Assert.Contains("open https://twitter.com/SampleStudio\n", output.ToString());
        Assert.Contains("open https://samplestudio.example/\n", output.ToString());
        Assert.Contains("open https://onehourgamejam.com/\n", output.ToString());
        Assert.DoesNotContain("state PLAYING", output.ToString());
    }

    [Fact]
    public void WinAndGameOverShowTheirHeader()
    {
        Program.Load();
        Play("GameController.Win()");
        Assert.True(Refs.obj.GameOverHeader.text == "You win!" && Refs.obj.GameOverScreen.activeSelf);
        Play("GameController.GameOver()");
        Assert.True(Refs.obj.GameOverHeader.text == "Game Over" && Refs.obj.GameOverScreen.activeSelf);
    }

    [Fact]
    public void PlaySoundUsesAFreeSourceAtTheGameVolumeAndSkipsCategoriesWithoutClips()
    {
        Program.Load();
        AudioSource[] sources = AudioController.obj.AudioSources;
        // Source 0 is marked busy by hand, since AudioSource.Play here never sets isPlaying. The
        // SCORE clip then goes to source 1 at the game volume of 0.5.
        sources[0].isPlaying = true;
        GameController.obj.Volume = 0.5f;
        // With the DROP clips removed, playing DROP prints nothing.
        AudioController.obj.Sounds[SoundCategory.DROP].Clear();
        Assert.Contains("play SCORE at volume 0.5", Play("AudioController.PlaySound(SCORE)"));
        Assert.Equal("SCORE", sources[1].clip.name);
        Assert.DoesNotContain("play DROP", Play("AudioController.PlaySound(DROP)"));
    }

    [Fact]
    public void TheCameraEasesTowardsTheClampAtZMinusTen()
    {
        Program.Load();
        float x = Camera.main.transform.position.x;
        Engine.Frame();
        // One frame moves the camera 2 × deltaTime (2/60 at time scale 1) of the way to the
        // clamp's x of 950, so from 0 it would reach 31.67.
        Assert.Equal(x + (950 - x) * 2 / 60, Camera.main.transform.position.x, 3);
        Assert.Equal(-10, Camera.main.transform.position.z);
    }

    [Fact]
    public void EachColourCategoryHasItsColourAndAMissingOneIsMagenta()
    {
        Program.Load();
        Assert.All(GameController.obj.UIColors, c => Assert.Equal(c.Color, GameController.obj.GetCategoryColor(c.Category)));
        // The test expects index 7 to hold the INFO colour. Without it, GetCategoryColor logs the
        // gap and gives magenta.
        GameController.obj.UIColors.RemoveAt(7);
        Assert.Contains("Missing colour for colour category INFO", Play("GameController.GetCategoryColor(INFO)"));
        Assert.Equal(Color.magenta, GameController.obj.GetCategoryColor(ColorCategory.INFO));
    }

    [Fact]
    public void ScreenshotsCaptureAtTheCurrentSizeThenResizeOnePerFrame()
    {
        Program.Load();
        GameController.obj.ScreenshotResolutions.AddRange(new[] { new Vector2(800, 600), new Vector2(1024, 768) });
        // Screen size is static, so the first file name uses whatever size earlier tests left.
        string first = "screenshot_" + Screen.width + "x" + Screen.height + ".png";
        // Two Space taps make four frames. They give a shot at the current size and one at
        // 800×600, and the screen ends at 1024×768 with no shot taken there yet.
        string printed = Play("Space", "Space");
        Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
        Assert.True(printed.Contains(first) && printed.Contains("screenshot_800x600.png") && !printed.Contains("screenshot_1024x768.png"));
    }

    [Fact]
    public void GetGamepadNumberCountsThePluggedInGamepads()
    {
        Program.Load();
        Input.joystickNames = new[] { "Pad 1", "Pad 2" };
        Assert.Contains("GetGamepadNumber returned 2", Play("GameController.GetGamepadNumber()"));
        // The names are static, so they are reset for later tests.
        Input.joystickNames = new string[0];
    }

    [Fact]
    public void TheStrongestAxisReachesTheListenersAndAnAxisPastItsThresholdIsAButton()
    {
        Program.Load();
        VirtualJoystick joystick = new GameObject("Stick").AddComponent<VirtualJoystick>();
        joystick.Radius = 100;
        joystick.Knob = new GameObject("Knob").transform;
        List<string> heard = new List<string>();
        InputInterpreter interpreter = new InputInterpreter("BASE",
            new List<KeyCode>(), new List<KeyCode>(), new List<KeyCode>(), new List<KeyCode>() { KeyCode.K },
            new List<AxisInterpreter>() { new AxisInterpreter("Trigger", true, 0.5f) }, null, null, new List<AxisInterpreter>() { new AxisInterpreter("TriggerLinux", false, -0.5f) },
            new List<AxisData>() { new AxisData("Horizontal", 1) }, null, null, new List<AxisData>() { new AxisData("HorizontalLinux", -2) },
            new List<VirtualJoystick>() { joystick }, VirtualJoystickAxis.Y, new List<VirtualButton>(),
            new List<Action<string>>() { heard.Add }, new List<Action<string, float>>() { (axis, value) => heard.Add(axis + " " + value) }, new List<ControlIndicator>());

        // Horizontal gives 0.4 × 1 = 0.4 and HorizontalLinux gives 0.3 × -2 = -0.6. Only the
        // larger in size, -0.6, is heard, along with the K press.
        Input.axes["Horizontal"] = 0.4f;
        Input.axes["HorizontalLinux"] = 0.3f;
        Input.keys.Add(KeyCode.K);
        interpreter.Interpret();
        Input.axes.Clear();
        Input.keys.Clear();
        interpreter.Interpret();
        // The knob at 80 of radius 100 gives 0.8 on Y, and Trigger at 0.6 passes 0.5 and is heard
        // as a button.
        joystick.Knob.localPosition = new Vector3(0, 80, 0);
        Input.axes["Trigger"] = 0.6f;
        interpreter.Interpret();
        // A second call repeats the stick's 0.8 but not Trigger, which is still past its
        // threshold.
        interpreter.Interpret();
        joystick.Knob.localPosition = new Vector3(0, 0, 0);
        Input.axes["Trigger"] = 0.4f;
        interpreter.Interpret();
        // TriggerLinux at -0.7 lies beyond its threshold of -0.5 and is heard as a button.
        Input.axes["TriggerLinux"] = -0.7f;
        interpreter.Interpret();
        Input.axes.Clear();
        Assert.Equal(new[] { "K", "HorizontalLinux -0.6", "Trigger", "Stick 0.8", "Stick 0.8", "TriggerLinux" }, heard);
    }

    [Fact]
    public void ControlFallsBackToItsLinuxKeyAndAxis()
    {
        // A single key or axis is returned as is; when three are given, the third is used.
        Assert.Equal(KeyCode.J, new Control(KeyCode.J, null).GetKey());
        Assert.Equal(KeyCode.L, new Control(KeyCode.J, KeyCode.K, KeyCode.L, null).GetKey());
        Assert.Equal("Vertical", new Control("Vertical", null).GetAxis());
        Assert.Equal("VerticalLinux", new Control("VerticalWin", "VerticalMac", "VerticalLinux", null).GetAxis());
    }
}
