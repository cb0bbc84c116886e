// Stands in for the scene "scene" of the Unity editor, which can't be had here: builds its objects and wires
// their scripts as the inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    // Which of the Refs objects sit inside which; the others sit on the canvas.
    static Dictionary<string, string> Children = new Dictionary<string, string>()
    {
        { "InstructionsScreen", "TitleText CreditsText HelpInstructionsButton HelpCreditsButton HelpSettingsButton HelpControlsButton HelpInstructionsPanel HelpCreditsPanel HelpSettingsPanel HelpControlsPanel" },
        { "HelpInstructionsPanel", "InstructionsText" },
        { "HelpCreditsPanel", "FullCreditsRT" },
        { "FullCreditsRT", "FullCreditsText" },
        { "HelpSettingsPanel", "VolumeSlider TouchInputToggle" },
        { "ScoreDisplay", "ScoreText" },
        { "GameOverScreen", "GameOverHeader" }
    };

    /// <summary>
    /// Creates an object, which its constructor registers in Engine.Objects, and places it at x, y
    /// relative to its parent. Setting localPosition after SetParent overrides the world position
    /// that SetParent keeps.
    /// </summary>
    static GameObject Add(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static void Build()
    {
        GameObject camera = Add("Main Camera", null);
        // The camera sits at z -10, and the CameraMove target is set at the end, once the clamp
        // exists.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraMove cameraMove = camera.AddComponent<CameraMove>();
        Transform canvas = Add("Canvas", null).transform;
        CanvasScaler canvasScaler = canvas.gameObject.AddComponent<CanvasScaler>();

        AudioController audio = Add("AudioController", null).AddComponent<AudioController>();
        // Makes one sound per SoundCategory, each clip named after its category, so a played sound
        // prints that name.
        audio.AvailableSounds = Enum.GetValues<SoundCategory>().Select(category => new AudioController.Sound() { Category = category, Clip = new AudioClip() { name = category.ToString() } }).ToArray();
        audio.AudioSourceContainer = audio.transform;

        GameObject game = Add("GameController", null);
        Refs refs = game.AddComponent<Refs>();
        Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
        // Makes one object per public field declared on Refs, named after the field and put on the
        // canvas. GameObject fields get the object, RectTransform fields get its transform, and
        // any other type gets a new component of that type.
        foreach (FieldInfo field in typeof(Refs).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            GameObject go = made[field.Name] = Add(field.Name, canvas);
            field.SetValue(refs, field.FieldType == typeof(GameObject) ? go : field.FieldType == typeof(RectTransform) ? go.transform : go.AddComponent(field.FieldType));
        }
        // Each name in Children must be a Refs field, or the lookup throws. SetParent keeps world
        // positions, and all of these are still at the origin here.
        foreach (KeyValuePair<string, string> pair in Children)
        {
            foreach (string child in pair.Value.Split(' '))
            {
                made[child].transform.SetParent(made[pair.Key].transform);
            }
        }
        refs.MusicAudio.clip = new AudioClip() { name = "Music" };

        // AddComponent runs Awake at once, so the fields set below are seen from Start on, in the
        // first frame, but not in Awake.
        GameController controller = game.AddComponent<GameController>();
        controller.UsesScore = true;
        controller.TargetParent = Add("Targets", canvas).transform;
        controller.TargetPrefab = Add("Target", canvas, 0, -2000).AddComponent<Target>();
        controller.Siphon = Add("Siphon", canvas, 0, 450).AddComponent<Siphon>();
        game.AddComponent<InputController>();

        // The arm: each joint turns what follows it; J, K and L are its keys, and its on-screen buttons.
        string[] joints = { "Base", "Elbow", "Wrist" };
        KeyCode[] keys = { KeyCode.J, KeyCode.K, KeyCode.L };
        float[] lengths = { 0, 400, 300, 250 };
        Transform parent = canvas;
        for (int i = 0; i < joints.Length; i++)
        {
            // ButtonJ, ButtonK and ButtonL stand 300 apart at x -300, 0 and 300, y -500, and their
            // indicators sit in the controls help panel.
            GameObject button = Add("Button" + keys[i], canvas, -300 + 300 * i, -500);
            button.AddComponent<Text>();
            GameObject indicator = Add("Indicator" + keys[i], made["HelpControlsPanel"].transform);
            indicator.AddComponent<Text>();

            // Each joint sits lengths[i] along its parent's x axis and then becomes the next
            // parent. Base is at the origin, Elbow 400 out, Wrist 300 further and the clamp 250
            // beyond, which puts the clamp at x 950 with every joint at 0 degrees.
            ArmJoint joint = Add(joints[i], parent, lengths[i]).AddComponent<ArmJoint>();
            joint.MappingID = joints[i].ToUpper();
            joint.Key = keys[i];
            joint.VirtualButton = button.AddComponent<VirtualButton>();
            joint.Indicator = indicator.AddComponent<ControlIndicator>();
            parent = joint.transform;
        }
        Clamp clamp = Add("Clamp", parent, lengths[3]).AddComponent<Clamp>();
        clamp.CanvasScaler = canvasScaler;
        cameraMove.CameraTarget = clamp.transform;
    }
}
