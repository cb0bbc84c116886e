/*
 * Runs the game's overall flow, with GameStates deciding which UI screens show and whether time
 * runs; it also handles score display, volume, help panels and spawning the targets that Clamp
 * picks up. Awake publishes the instance in the static obj field and creates the Targets list.
 * Start then fills in the texts, restores the saved volume, opens the instructions panel and
 * spawns three targets. Each state change goes through UpdateUI, which hides every screen and then
 * turns on only those for the current state. All UI objects are reached through Refs.obj.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController obj = null;

    public List<UIColor> UIColors;
    /// <summary>
    /// The count of this list bounds how many screenshots Update takes, and its entries are the
    /// resolutions applied, one per frame.
    /// </summary>
    public List<Vector2> ScreenshotResolutions;
    public int LastScreenshotCapturedIndex = 0;
    public int LastScreenResizeIndex = 0;

    public const string TITLE = "Humans are totally good at this!";
    public const string INSTRUCTIONS = "You're a human, right? Well show that we're really good at this automation thing and that we don't need machines' help! Use [J], [K] and [L] to control the arm. Pick up the magenta boxes with [Space] and put them into the outlined square.";
    public const string AUTHOR = "Sam Sample";
    public const string DATE = "16 February 2019";
    public const string JAM = "1 hour game jam 199";
    public const string THEME = "Automation";
    public const string CREDITS = "<b>Game Developer</b>\nSam Sample\n\n<b>One Hour Game Jam Theme Song</b>\nPat Demo, Alex Demo\n\n<b>One Hour Game Jam Logo</b>\nPat Demo\n\n";
    public Target TargetPrefab;
    public RectTransform TargetParent;
    public List<Target> Targets;
    public Siphon Siphon;

    /// <summary>
    /// Builds the default palette, one entry per category, which GetCategoryColor searches in
    /// order.
    /// </summary>
    public GameController()
    {
        UIColors = new List<UIColor>();
        UIColors.Add(new UIColor(ColorCategory.BACKGROUND, Color.blue));
        UIColors.Add(new UIColor(ColorCategory.BUTTON, Color.blue));
        UIColors.Add(new UIColor(ColorCategory.PANEL, Color.black));
        UIColors.Add(new UIColor(ColorCategory.TEXT, Color.white));
        UIColors.Add(new UIColor(ColorCategory.TEXT_HIGHLIGHT, Color.yellow));
        UIColors.Add(new UIColor(ColorCategory.DANGER, Color.red));
        UIColors.Add(new UIColor(ColorCategory.WARNING, Color.yellow));
        UIColors.Add(new UIColor(ColorCategory.INFO, Color.cyan));
        UIColors.Add(new UIColor(ColorCategory.SUCCESS, Color.green));

        ScreenshotResolutions = new List<Vector2>();
    }

    [Header("Variables")]
    public GameStates GameState;

    public bool SkipInstructionsInEditor = true;

    public bool UsesScore = false;
    public float Score = 0f;
    public string ScoreFormat = "0";

    private float _volume = 1;
    /// <summary>
    /// Setting Volume pushes the new level onto every AudioSource in the scene; AudioController's
    /// pooled sources also read it again on each play.
    /// </summary>
    public float Volume
    {
        get
        {
            return _volume;
        }
        set
        {
            _volume = value;
            AudioSource[] audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.volume = _volume;
            }
        }
    }

	void Awake ()
	{
		// Time.timeScale is global and survives a scene load, so a reload after pausing would
		// otherwise start frozen at 0.
		Time.timeScale = 1;
		GameState = GameStates.INSTRUCTIONS;
		obj = this;
		// Created in Awake so the list exists before any Start method spawns targets, including
		// this object's own.
		Targets = new List<Target>();
	}
	
	void Start ()
	{
        Refs.obj.GameStartFader.gameObject.SetActive(true);

        // Initialise screen and scene
        Refs.obj.CreditsText.text = "This game was made by " + AUTHOR + "\n" + DATE + " for " + JAM + ". Theme \"" + THEME + "\"";
        Refs.obj.TitleText.text = TITLE;
        Refs.obj.InstructionsText.text = INSTRUCTIONS;

        // Load saved volume
        Volume = PlayerPrefs.GetFloat("Volume", 1);
        Refs.obj.VolumeSlider.value = Volume;

        Camera.main.backgroundColor = GetCategoryColor(ColorCategory.BACKGROUND);

        Validate();

        Refs.obj.FullCreditsText.text = CREDITS;
        // Keeps the current width and sets the height to the text's preferred height, so the
        // credits rect grows to fit every line.
        Refs.obj.FullCreditsRT.sizeDelta = new Vector2(Refs.obj.FullCreditsRT.rect.width, Refs.obj.FullCreditsText.preferredHeight);
        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");
        UpdateUI();

        SpawnTarget();
        SpawnTarget();
        SpawnTarget();

    }

    public void SpawnTarget()
    {
        Target t = Instantiate(TargetPrefab, TargetParent);
        RectTransform rt = t.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        // Integer Range excludes 180, so the rotation is a whole number of degrees from -180 to
        // 179.
        rt.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180, 180));
        // Float Range includes both ends, so positions fall in a 1550 by 750 box centred on the
        // anchor reference point.
        rt.anchoredPosition = new Vector2(UnityEngine.Random.Range(-775f, 775f), UnityEngine.Random.Range(-375f, 375f));
        Targets.Add(t);
    }

    public void Validate()
    {
        // Null checks
        if (Refs.obj.MusicAudio.clip == null)
        {
            Debug.Log("Select Music");
        }
    }
    
    void Update ()
    {
        // Score is reformatted every frame with ScoreFormat; a format of "0" shows it rounded to a
        // whole number.
        Refs.obj.ScoreText.text = Score.ToString(ScoreFormat);

        // The file name uses the size read now, before this frame's SetResolution call. The first
        // file is therefore named for the starting size, and each later one for what Screen
        // reports after the previous frame's resize. With an empty list, neither branch runs.
        if (LastScreenshotCapturedIndex < ScreenshotResolutions.Count)
        {
            int x = Screen.width;
            int y = Screen.height;
            ScreenCapture.CaptureScreenshot("screenshot_" + x + "x" + y + ".png");
            LastScreenshotCapturedIndex += 1;
        }

        if (LastScreenResizeIndex < ScreenshotResolutions.Count)
        {
            int x = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].x);
            int y = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].y);
            Screen.SetResolution(x, y, false);
            LastScreenResizeIndex += 1;
        }
	}

	public void PauseGame()
	{
		GameState = GameStates.PAUSED;
		// With timeScale at 0, deltaTime is 0, so the camera easing stops. Clamp also ignores its
		// key because the state is no longer PLAYING.
		Time.timeScale = 0;
        UpdateUI();
    }

	public void UnpauseGame()
	{
		GameState = GameStates.PLAYING;
		Time.timeScale = 1;
        UpdateUI();
	}

    public void INPUT_PauseGame()
    {
        PauseGame();
    }
    public void INPUT_UnpauseGame()
    {
        UnpauseGame();
    }

    public void INPUT_OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/SampleStudio");
    }

	public void INPUT_OpenRenvaVel()
	{
		Application.OpenURL("https://samplestudio.example/");
	}

	public void INPUT_OpenJam()
	{
		Application.OpenURL("https://onehourgamejam.com/");
	}

	public void INPUT_OpenInstructions()
	{
		// Instructions is a separate state, so UpdateUI hides the game buttons and Clamp ignores
		// input while the instructions show.
		GameState = GameStates.INSTRUCTIONS;
        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");
        UpdateUI();
    }
    public void INPUT_CloseInstructions()
    {
        GameState = GameStates.PLAYING;
        UpdateUI();
    }

    public void INPUT_SetVolume()
    {
        Volume = Refs.obj.VolumeSlider.value;
        // Saved under the same key that Start reads, so the level persists between sessions.
        PlayerPrefs.SetFloat("Volume", Volume);
    }

    public void INPUT_Restart()
    {
        // Reloading the scene rebuilds every object, and Awake resets the time scale and the
        // state.
        SceneManager.LoadScene("scene");
    }

    public void INPUT_QuitGame()
    {
        Application.Quit();
    }

    public void INPUT_OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();
        OpenHelpPanel(panel);
    }

    void CloseAllHelpPanels()
    {
        Refs.obj.HelpInstructionsButton.interactable = true;
        Refs.obj.HelpCreditsButton.interactable = true;
        Refs.obj.HelpSettingsButton.interactable = true;
        Refs.obj.HelpControlsButton.interactable = true;

        Refs.obj.HelpInstructionsPanel.SetActive(false);
        Refs.obj.HelpCreditsPanel.SetActive(false);
        Refs.obj.HelpSettingsPanel.SetActive(false);
        Refs.obj.HelpControlsPanel.SetActive(false);
    }

    /// <summary>
    /// Closes everything first, then shows one panel and disables that panel's own tab button so it
    /// cannot be pressed again. An unknown identifier logs an error and leaves all panels closed.
    /// </summary>
    void OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();

        switch (panel)
        {
            case "INSTRUCTIONS":
                Refs.obj.HelpInstructionsPanel.SetActive(true);
                Refs.obj.HelpInstructionsButton.interactable = false;
                break;
            case "CREDITS":
                Refs.obj.HelpCreditsPanel.SetActive(true);
                Refs.obj.HelpCreditsButton.interactable = false;
                break;
            case "SETTINGS":
                Refs.obj.HelpSettingsPanel.SetActive(true);
                Refs.obj.HelpSettingsButton.interactable = false;
                break;
            case "CONTROLS":
                Refs.obj.HelpControlsPanel.SetActive(true);
                Refs.obj.HelpControlsButton.interactable = false;
                break;
            default:
                Debug.LogError("Unknown help panel identifier: " + panel);
                break;
        }
    }


    public void Win()
	{
		GameState = GameStates.WIN;
		UpdateUI();
	}

	public void GameOver()
	{
		GameState = GameStates.GAME_OVER;
        UpdateUI();
    }

    /// <summary>
    /// Starts with everything hidden so each state shows only its own screens. The score display
    /// appears during instructions and play only when UsesScore is set. WIN and GAME_OVER share one
    /// screen with different headers.
    /// </summary>
    public void UpdateUI()
    {
        Refs.obj.InstructionsScreen.SetActive(false);
        Refs.obj.GameButtons.SetActive(false);
        Refs.obj.ScoreDisplay.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.PauseScreen.SetActive(false);

        switch (GameState)
        {
            case GameStates.INSTRUCTIONS:
                Refs.obj.InstructionsScreen.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PLAYING:
                Refs.obj.GameButtons.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PAUSED:
                Refs.obj.PauseScreen.SetActive(true);
                break;

            case GameStates.WIN:
                Refs.obj.GameOverHeader.text = "You win!";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
            case GameStates.GAME_OVER:
                Refs.obj.GameOverHeader.text = "Game Over";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Returns the first entry that matches the category. A missing category logs an error and
    /// falls back to magenta, so the gap shows on screen.
    /// </summary>
    public Color GetCategoryColor(ColorCategory colorCategory)
    {
        foreach (UIColor uiColor in UIColors)
        {
            if (uiColor.Category == colorCategory)
            {
                return uiColor.Color;
            }
        }

        Debug.LogError("Missing colour for colour category " + colorCategory);
        return Color.magenta;
    }

    public void INPUT_ToggleTouchInput()
    {
        InputController.obj.TouchInputEnabled = Refs.obj.TouchInputToggle.isOn;
    }

    /// <summary>
    /// Logs each joystick name Unity reports and returns how many there are.
    /// </summary>
    public int GetGamepadNumber()
    {
        string[] names = Input.GetJoystickNames();
        foreach (string name in names)
        {
            Debug.Log(name);
        }
        return Input.GetJoystickNames().Length;
    }
}
