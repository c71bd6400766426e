/*
 * Runs the main menu. Awake seeds default preferences, then Start sets the music and sound button
 * sprites from them and starts or stops the menu music. The public methods are button handlers
 * that toggle those preferences, open or close the settings popup, and start the game. Preferences
 * are the strings "true" or "false", and the game scene reads the music one. LoadGameScene hides
 * the menu and loads scene index 1 asynchronously while a slider shows progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public GameObject SettingsPopup;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Sprite MusicOn;
    public Sprite MusicOff;
    public GameObject MusicButt;
    public GameObject SoundButt;
    public GameObject Play;
    public GameObject LoadingSceneObj;
    public Slider slider;
    public GameObject Title2Sound;
    AsyncOperation async;
    bool music, sound;
    int temp;

    /// <summary>
    /// Awake runs before Start, so the keys exist when Start reads them. Only the music key is
    /// checked, so sound is seeded only when music is missing.
    /// </summary>
    void Awake()
    {
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetString("music", "true");
            PlayerPrefs.SetString("sound", "true");
        }
        if (!PlayerPrefs.HasKey("FirstHelp"))
        {
            PlayerPrefs.SetString("FirstHelp", "true");
        }
    }
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetString("music") == "true")
        {

            MusicButt.GetComponent<Image>().sprite = MusicOn;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            MusicButt.GetComponent<Image>().sprite = MusicOff;
            GetComponent<AudioSource>().Stop();
        }
        if (PlayerPrefs.GetString("sound") == "true")
        {
            SoundButt.GetComponent<Image>().sprite = SoundOn;
        }
        else
        {
            SoundButt.GetComponent<Image>().sprite = SoundOff;
        }
         // Keeps the screen from dimming while the app runs.
         Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	

   
	void Update()
	{
    }

    public void CloseSettings()
    {
        ClickSound();
        SettingsPopup.SetActive(false);
        Play.SetActive(true);
    }
    public void OpenSetting()
    {
        ClickSound();
        SettingsPopup.SetActive(true);
        Play.SetActive(false);
        SettingsPopup.GetComponent<Animation>().Play("SettingsMenuAnim");
    }
    /// <summary>
    /// Flips the stored music flag and plays or stops this object's AudioSource to match.
    /// </summary>
    public void Music()
    {
        ClickSound();
        if (PlayerPrefs.GetString("music") == "true")
        {
            MusicButt.GetComponent<Image>().sprite = MusicOff;
            PlayerPrefs.SetString("music", "false");
            GetComponent<AudioSource>().Stop();
        }
        else
        {
            PlayerPrefs.SetString("music", "true");
            GetComponent<AudioSource>().Play();
            MusicButt.GetComponent<Image>().sprite = MusicOn;
        }
    }
    /// <summary>
    /// Only the stored flag and the sprite change. ClickSound reads the flag on every click.
    /// </summary>
    public void Sound()
    {
        ClickSound();
        if (PlayerPrefs.GetString("sound") == "true")
        {
           
            PlayerPrefs.SetString("sound", "false");
            SoundButt.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            PlayerPrefs.SetString("sound", "true");
            SoundButt.GetComponent<Image>().sprite = SoundOn;
        }
    }
    public void LoadGameScene()
    {
        ClickSound();
        GameObject.Find("MenuObjects").SetActive(false);
        GameObject.Find("Plane001").SetActive(false);
        LoadingSceneObj.SetActive(true);
        StartCoroutine(LoadingScreen());
    }
    IEnumerator LoadingScreen()
    {
        LoadingSceneObj.SetActive(true);
        async = SceneManager.LoadSceneAsync(1);
        // With activation disabled, Unity holds progress at 0.9 once loading finishes, so the loop
        // controls when the scene switches.
        async.allowSceneActivation = false;
        while (async.isDone == false)
        {
            slider.value = async.progress;
            // At 0.9 the bar is shown full and activation is allowed. isDone turns true once the
            // scene activates, which ends the loop.
            if (async.progress == 0.9f)
            {
                slider.value = 1;
                async.allowSceneActivation = true;
            }
            yield return null;
        }
        
    }
	/// <summary>
	/// Click feedback plays only when the sound preference is "true".
	/// </summary>
	public void ClickSound()
	{
		if (PlayerPrefs.GetString("sound") == "true" )
		{

            Title2Sound.GetComponent<AudioSource>().Play();
		}
	}
}
