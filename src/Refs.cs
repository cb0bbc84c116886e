/*
 * Gathers scene references to screens, help buttons and panels, texts, settings controls and music
 * audio. Other code reaches them through the static instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Refs : MonoBehaviour
{
    public static Refs obj = null;

    public GameObject GameStartFader;
    public GameObject InstructionsScreen;
    public GameObject GameButtons;
    public GameObject ScoreDisplay;
    public GameObject PauseScreen;
    public GameObject GameOverScreen;

    public Button HelpInstructionsButton;
    public Button HelpCreditsButton;
    public Button HelpSettingsButton;
    public Button HelpControlsButton;
    public GameObject HelpInstructionsPanel;
    public GameObject HelpCreditsPanel;
    public GameObject HelpSettingsPanel;
    public GameObject HelpControlsPanel;

    public Text TitleText;
    public Text InstructionsText;
    public Text CreditsText;
    public Text FullCreditsText;
    public RectTransform FullCreditsRT;
    public Text GameOverHeader;
    public Text ScoreText;

    public Slider VolumeSlider;
    public Toggle TouchInputToggle;
    public AudioSource MusicAudio;

    void Awake()
    {
        // If more than one Refs wakes, each Awake overwrites this, so the last one to wake is the
        // one kept.
        obj = this;
    }
}
