/*
 * Shows the level-end result panel: it hides the pause button, swaps in the high-score banner when
 * needed, and turns on and animates up to three stars. Its level list, replay and next-level
 * buttons load scenes through TransitionManager. Start loads the localized banner sprites and
 * hides the stars and achievements button, so ShowResulManagerBox relies on Start having run
 * first. On Google Play builds a repeating check shows the achievements button while the local
 * user is signed in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms.GameCenter;

public class CResultManager : MonoBehaviour
{	
	public GameObject PanelResult;
	public Button ButtonLevelList, ButtonReload, ButtonNextLevel, ButtonGoogleAchievements, ButtonPauseGame;
	public Image ImageDragon, ImageStar1, ImageStar2, ImageStar3, ImageLevelCompleteText;
    public Sprite SpriteLevelCompleteText, SpriteLevelCompleteHighText;

	public static CResultManager _instance;
	public static CResultManager Instance { get { return _instance; } }

	void Awake()
	{
		// A later copy destroys just this component and leaves _instance pointing at the first.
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
        ButtonGoogleAchievements.gameObject.SetActive(false);
        // Both banner sprites are fetched from Localization up front; the panel starts with the
        // normal completion text and all stars hidden.
        SpriteLevelCompleteText = Localization.getLocalizedSprite("levelcompletedtext");
        SpriteLevelCompleteHighText = Localization.getLocalizedSprite("newhighscoretext");
        ImageLevelCompleteText.sprite = SpriteLevelCompleteText;
        ImageStar1.gameObject.SetActive(false);
        ImageStar2.gameObject.SetActive(false);
        ImageStar3.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update()
	{
	}

    public void ShowResulManagerBox(bool isHighScore, int numberStars)
    {
        // The pause button is hidden so the pause menu cannot be opened over the results.
        if (ButtonPauseGame.gameObject.activeSelf)
            ButtonPauseGame.gameObject.SetActive(false);

        PanelResult.gameObject.SetActive(true);

        if (isHighScore)
        {
            ImageLevelCompleteText.sprite = SpriteLevelCompleteHighText;
            // The high-score banner is raised by 35 units from wherever it currently sits.
            ImageLevelCompleteText.rectTransform.position = new Vector3(ImageLevelCompleteText.rectTransform.position.x,
                                                                ImageLevelCompleteText.rectTransform.position.y + 35f,
                                                                ImageLevelCompleteText.rectTransform.position.z);
        }

        ShowStars(numberStars);

        // On consoles Next Level gets focus for controller input.
        if (GamePlay.isConsole)
            ButtonNextLevel.Select();

        if (GamePlay.androidversion == AndroidVersion.GooglePlay)
        {
            // Polls isAuthenticated first after 0.01 seconds and then every second, so the
            // achievements button can appear once sign-in completes.
            InvokeRepeating("isAuthenticated", 0.01f, 1f);
        }
        else
        {
            ButtonGoogleAchievements.gameObject.SetActive(false);
        }
    }

    public void HideResulManagerBox()
    {
        PanelResult.gameObject.SetActive(false);
    }

    public void ShowStars(int numberStars)
    {
        Debug.Log("show stars");
        // Only the exact counts 1, 2 and 3 show stars; 0 or any other value leaves all three
        // hidden. For 2, stars one and two are activated and each plays its own animation state.
        if (numberStars == 1)
        {
            ImageStar1.gameObject.SetActive(true);
            ImageStar1.GetComponent<Animator>().Play("Star1");
        }
        if (numberStars == 2)
        {
            ImageStar1.gameObject.SetActive(true);
            ImageStar2.gameObject.SetActive(true);
            ImageStar1.GetComponent<Animator>().Play("Star1");
            ImageStar2.GetComponent<Animator>().Play("Star2");
        }
        if (numberStars == 3)
        {
            ImageStar1.gameObject.SetActive(true);
            ImageStar2.gameObject.SetActive(true);
            ImageStar3.gameObject.SetActive(true);
            ImageStar1.GetComponent<Animator>().Play("Star1");
            ImageStar2.GetComponent<Animator>().Play("Star2");
            ImageStar3.GetComponent<Animator>().Play("Star3");
        }
    }

	public void ButtonLevelList_Pressed()
	{
        SoundEffect.Play(Sound.button);
        MusicEffect.Play(Music.menumusic);
        TransitionManager.Instance.LoadScene("LevelsScene", true);
    }

    public void ButtonReload_Pressed()
    {
        SoundEffect.Play(Sound.button);
        
        if (GameGUI.globalChapter > 5)
            TransitionManager.Instance.LoadScene("GameScene3D", true);
        else
            TransitionManager.Instance.LoadScene("GameScene", true);
    }

    public void ButtonNextLevel_Pressed()
    {
        SoundEffect.Play(Sound.button);
        // Levels run 0 to 79 in each chapter and chapters 0 to 7: level 79 of chapter 5 moves to
        // level 0 of chapter 6, which loads the 3D scene. At chapter 7, level 79 neither index
        // changes, so the same level loads again.
        if (GameGUI.globalLevel < 79)
        {
            GameGUI.globalLevel++;
        }
        else if (GameGUI.globalChapter < 7)
        {
            GameGUI.globalChapter++;
            GameGUI.globalLevel = 0;
        }

        if (GameGUI.globalChapter > 5)
            TransitionManager.Instance.LoadScene("GameScene3D", true);
        else
            TransitionManager.Instance.LoadScene("GameScene", true);
    }

	public void ButtonAchievements_Pressed()
	{
        SoundEffect.Play(Sound.button);
        // The achievements UI opens only for a signed-in local user; otherwise the press just
        // plays the sound.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
        
	
	void isAuthenticated()
    {
        // Each poll sets the button's visibility from the current sign-in state, so it can also
        // hide again.
        if (GamePlay.androidversion == AndroidVersion.GooglePlay)
        {
            if (Social.localUser.authenticated)
                ButtonGoogleAchievements.gameObject.SetActive(true);
            else
                ButtonGoogleAchievements.gameObject.SetActive(false);
        }
    }
}
