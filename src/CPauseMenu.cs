/*
 * Runs the in-game pause menu. On start it sets the music, sound and timer toggle buttons to match
 * static game flags. It opens and closes the animated button panel on the pause keys, the pause
 * button, or a click on the screen area right of the panel. PauseGame is the single switch that
 * flips GameGUI.gamePaused and picks show or hide, and the other entry points reach it after
 * playing the button sound. Toggles are written to PlayerPrefs, and leaving or replaying loads a
 * scene through TransitionManager, using the 3D game scene for chapter indexes above 5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CPauseMenu : MonoBehaviour
{
	public GUISkin guiskin;
    /// <summary>
    /// True from ShowMenuButtons until HideMenuButtons; OnGUI draws its full-screen click catcher
    /// only while it is set.
    /// </summary>
    private bool isShow = false;

	public static CPauseMenu _instance;
	public static CPauseMenu Instance { get { return _instance; } }	
	/// <summary>
	/// Left edge of the click-catching area, read once when the component is created: on a
	/// 1920-pixel-wide screen it is 384, so the catcher spans from x 384 to the right edge.
	/// </summary>
	private float maxLeft = Screen.width / 5f;
    public GameObject PanelButtons;
    public Button PauseButton, LevelListButton;
    public Button timerButton;
    public Button MusicButton, AudioButton;
    public Text LevelText, LevelText2;
    public Sprite sprMusicOff;
    public SpriteState sstMusicOff;
    public Sprite sprMusicOn;
    public SpriteState sstMusicOn;
    public Sprite sprAudioOff;
    public SpriteState sstAudioOff;
    public Sprite sprAudioOn;
    public SpriteState sstAudioOn;
    public Sprite sprTimerOff;
    public SpriteState sstTimerOff;
    public Sprite sprTimerOn;
    public SpriteState sstTimerOn;
    public GameObject zzTimer;

	void Awake()
	{
        // Keeps one instance: a second copy destroys only its own component, not its GameObject,
        // and returns before it can overwrite _instance.
        if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		
		_instance = this;
    }

    // Use this for initialization
    void Start()
	{
        // The mute and timer flags are static and outlive scene loads, so each button's sprite and
        // sprite state are set to match them rather than assumed to start on.
        if (MusicEffect.isMute)
        {
            MusicButton.image.sprite = sprMusicOff;
            MusicButton.spriteState = sstMusicOff;
        }
        else
        {
            MusicButton.image.sprite = sprMusicOn;
            MusicButton.spriteState = sstMusicOn;
        }

        if (SoundEffect.isMute)
        {
            AudioButton.image.sprite = sprAudioOff;
            AudioButton.spriteState = sstAudioOff;
        }
        else
        {
            AudioButton.image.sprite = sprAudioOn;
            AudioButton.spriteState = sstAudioOn;
        }

        if (!GameGUI.enabledTimer)
        {
            timerButton.image.sprite = sprTimerOff;
            timerButton.spriteState = sstTimerOff;
        }
        else
        {
            timerButton.image.sprite = sprTimerOn;
            timerButton.spriteState = sstTimerOn;
        }

        zzTimer.SetActive(GameGUI.enabledTimer);
        // Chapter and level are zero-based, so chapter 0, level 4 shows as the localized word
        // followed by 1-5.
        LevelText.text = Localization.getLocalizedString("level") + " " + (GameGUI.globalChapter+1) + "-" + (GameGUI.globalLevel+1);
        LevelText2.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update()
	{
        // Pause keys are ignored once play has stopped or the level is finished, so they cannot
        // open the menu over the results.
        if (GameGUI.gamePlaying && !GameGUI.gameFinished)
        {
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu))
            {
                SoundEffect.Play(Sound.button);
                PauseGame();
            }
        }
    }

    void OnGUI()
    {
		// A negative depth draws this GUI in front of OnGUI layers with higher depth values.
		GUI.depth = -3;
		GUI.skin = guiskin;

		// While the menu is shown, a transparent button covering everything right of maxLeft acts
		// as a click-outside: pressing it goes through PauseGame, which unpauses and hides the
		// panel.
		if (isShow && GUI.Button(new Rect(maxLeft, 0, Screen.width - maxLeft, Screen.height), string.Empty, "trans_button"))
        {
            SoundEffect.Play(Sound.button);
            PauseGame();
        }
    }

    public void PauseButton_Press()
    {
        SoundEffect.Play(Sound.button);
        PauseGame();
    }

    public void LevelListButton_Press()
    {
        SoundEffect.Play(Sound.button);
        HideMenuButtons();
        // Clearing gamePlaying before the scene load stops Update from reacting to pause keys in
        // the meantime.
        GameGUI.gamePlaying = false;
        MusicEffect.Play(Music.menumusic);
        TransitionManager.Instance.LoadScene("LevelsScene", true);
    }

    public void ReplayButton_Press()
    {
        SoundEffect.Play(Sound.button);
        // Chapter indexes 6 and up use the 3D scene and the rest the 2D one; chapter and level are
        // left unchanged, so the same level loads again.
        if (GameGUI.globalChapter>5)
            TransitionManager.Instance.LoadScene("GameScene3D", true);
        else
            TransitionManager.Instance.LoadScene("GameScene", true);
    }

    public void HideTimerButton_Press()
    {
        SoundEffect.Play(Sound.button);
        // The new state is applied to the timer object, the button art and PlayerPrefs in one
        // pass; Save writes the preference out at once instead of at application exit.
        GameGUI.enabledTimer = !GameGUI.enabledTimer;
        zzTimer.SetActive(GameGUI.enabledTimer);

        if (!GameGUI.enabledTimer)
        {
            timerButton.image.sprite = sprTimerOff;
            timerButton.spriteState = sstTimerOff;
        }
        else
        {
            timerButton.image.sprite = sprTimerOn;
            timerButton.spriteState = sstTimerOn;
        }
        PlayerPrefs.SetInt("timerStateOn", (GameGUI.enabledTimer) ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void MusicButton_Press()
    {
        Debug.Log("MusicButton_Press");
        SoundEffect.Play(Sound.button);
        // Muting stops the current track; unmuting starts the game music track again.
        MusicEffect.isMute = !MusicEffect.isMute;
        if (MusicEffect.isMute)
        {
            MusicEffect.Stop();
            MusicButton.image.sprite = sprMusicOff;
            MusicButton.spriteState = sstMusicOff;
        }
        else
        {
            MusicEffect.Play(Music.gamemusic);
            MusicButton.image.sprite = sprMusicOn;
            MusicButton.spriteState = sstMusicOn;
        }

        // Stores 1 while music is muted and 0 otherwise.
        PlayerPrefs.SetInt("MusicOn", (MusicEffect.isMute) ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void AudioButton_Press()
    {
        // The click sound is requested before the mute flag flips; when sound is turned back on it
        // is requested again afterwards.
        SoundEffect.Play(Sound.button);
        SoundEffect.isMute = !SoundEffect.isMute;
        if (SoundEffect.isMute)
        {
            AudioButton.image.sprite = sprAudioOff;
            AudioButton.spriteState = sstAudioOff;
            SoundEffect.Stop();
        }
        else
        {
            AudioButton.image.sprite = sprAudioOn;
            AudioButton.spriteState = sstAudioOn;
            SoundEffect.Play(Sound.button);
        }
        PlayerPrefs.SetInt("SoundOn", (SoundEffect.isMute) ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ShowMenuButtons()
    {
        // The panel is activated before its Animator is played, since the Animator of an inactive
        // GameObject does not run.
        PanelButtons.SetActive(true);
        Animator anim = PanelButtons.GetComponent<Animator>();
        anim.Play("PauseMenu");
        isShow = true;
    }

    public void HideMenuButtons()
    {
        // Only the hide animation is played; the panel GameObject is not deactivated here.
        Animator anim = PanelButtons.GetComponent<Animator>();
        anim.Play("PauseMenu_Hide");
        isShow = false;
    }

    public void PauseGame()
    {
        // Each call flips the pause flag. The panel opens only when its GameObject is inactive and
        // the flip has just paused the game; every other case hides it.
        GameGUI.gamePaused = !GameGUI.gamePaused;
        if (!PanelButtons.activeSelf && GameGUI.gamePaused)
        {
            ShowMenuButtons();
            // On consoles a button is given focus so the menu can be driven with a controller.
            if (GamePlay.isConsole)
                if (GamePlay.isConsole)
                    LevelListButton.Select();
                else
                    PauseButton.Select();
        }
        else
        {
            HideMenuButtons();
            // Clearing the selected object leaves no menu button focused after the panel closes.
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
