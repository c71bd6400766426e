/*
 * Tracks the player's score, bonus streaks and stored coin total, and runs the pause, resume,
 * restart and continue-after-death menu actions. Score grows in LateUpdate while the sibling
 * JustMovement has a positive MovementSpeed, and StreakCount adds squared bonuses shown as
 * floating text. Pausing and both continue paths zero or restore JustMovement's speeds, pull the
 * player back, and leave the delayed restart to the JustWait coroutine, where WasDead chooses
 * which speeds come back. Coins persist in PlayerPrefs under "Coins".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreConCopy : MonoBehaviour
{
    public GameObject ScoreMSG, SettingsPopup, CoinContinue, AdContinue;
    public Text JustScore, CoinsText;
    [HideInInspector]
    public float PlayerScore;
    public float ScoreInc = 10f;
	/// <summary>
	/// Coin price of the next coin continue; it doubles after each one, so 10, then 20, then 40.
	/// </summary>
	int DeductCoins = 10;

    public bool OnStreak;
    public int StreakOf;
    public bool IsPaused;

    GameObject[] PauseObjects;
    /// <summary>
    /// TempSpeed keeps the forward speed from PauseButton so JustWait can restore it after a plain
    /// resume.
    /// </summary>
    float Timer, lastTimer, LastStreak, YBackPos, ZBackPos, TempSpeed;
    bool WasDead;

	void Start(){
		if (!PlayerPrefs.HasKey ("Coins")) {
			PlayerPrefs.SetInt ("Coins", 0);
		}
	}

    void Update()
    {
        // Refreshed every frame because the tag lookup finds only active objects, and ContinueGame
        // and ContinueWithAds hide whatever was found here.
        PauseObjects = GameObject.FindGameObjectsWithTag("RestartMenu");

        if (!GetComponent<JustMovement>().IsDead)
        {
            JustScore.text = string.Empty + (int)PlayerScore;
        }

        if (!OnStreak)
        {
            StreakOf = 0;
        }

        Timer += Time.deltaTime;

        // LastStreak always equals StreakOf after StreakCount, so in practice a streak ends once
        // more than one second passes without a new StreakCount; the next frame then resets
        // StreakOf to 0.
        if (Timer > lastTimer + 1f && StreakOf <= LastStreak)
        {
            OnStreak = false;
        }

		CoinsText.text = string.Empty + PlayerPrefs.GetInt ("Coins");
    }

    void LateUpdate()
    {
        if (GetComponent<JustMovement>().MovementSpeed > 0)
        {
            // At the default ScoreInc of 10 this adds 10 points per second; PauseButton zeroes
            // both MovementSpeed and ScoreInc, which stops scoring.
            PlayerScore += ScoreInc * Time.deltaTime;
        }
    }

    public void StreakCount()
    {
        OnStreak = true;
        StreakOf++;
        lastTimer = Timer;
        LastStreak = StreakOf;

        // The bonus grows with the square of the streak, so the third hit in a row adds 9.
        int Bonus = StreakOf * StreakOf;

        GameObject BonusMsg = Instantiate(ScoreMSG, transform.position, Quaternion.identity);
        BonusMsg.transform.parent = GameObject.FindGameObjectWithTag("Canavas").transform;
        BonusMsg.GetComponent<Text>().text = "+" + Bonus;
        PlayerScore += Bonus;
        Destroy(BonusMsg, 3f);
    }

    public void PauseButton()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
        SettingsPopup.SetActive(true);
        TempSpeed = GetComponent<JustMovement>().speed;
        GetComponent<JustMovement>().speed = 0f;
        GetComponent<JustMovement>().MovementSpeed = 0f;
        ScoreInc = 0f;
        IsPaused = true;
    }

    public void RestartGame()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
        SceneManager.LoadScene(1);
    }

    public void ResumeGame()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
        float NewYBackPos = transform.position.y + 1.1f;
        float NewZBackPos = transform.position.z - 5f;

        // The whole move happens inside this one call: with Time.deltaTime at 0.02 each pass keeps
        // 40 percent of the gap, so about 5.1 units shrinks to under 0.1 after five passes.
        while (Vector3.Distance(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos)) > 0.1)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos), 30f * Time.deltaTime);
        }

        if (!GetComponent<JustMovement>().IsDead)
        {
            SettingsPopup.SetActive(false);
        }

        StartCoroutine(JustWait());
    }

    public void ContinueGame()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();

        foreach (GameObject PauseObject in PauseObjects)
        {
            PauseObject.SetActive(false);
        }

        transform.rotation = Quaternion.Euler(Vector3.zero);
        WasDead = true;
        GetComponent<JustMovement>().IsDead = false;

        float NewYBackPos = transform.position.y + 1.1f;
        float NewZBackPos = transform.position.z - 5f;

        while (Vector3.Distance(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos)) > 0.1)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos), 30f * Time.deltaTime);
        }

		int TotalCoins = PlayerPrefs.GetInt ("Coins");
		PlayerPrefs.SetInt ("Coins", TotalCoins - DeductCoins);
		// ContinueGame does not check the balance itself; CoinsOrAds decides beforehand whether
		// the coin option is shown.
		DeductCoins *= 2;
        StartCoroutine(JustWait());
    }

    IEnumerator JustWait()
    {
        yield return new WaitForSeconds(1f);

        // After a death continue the forward speed restarts at a fixed 15 and ScoreInc is left
        // unchanged; a plain resume restores the paused speed and the default ScoreInc.
        if (WasDead)
        {
            WasDead = false;
            GetComponent<JustMovement>().speed = 15f;
            IsPaused = false;
        }
        else
        {
            IsPaused = false;
            ScoreInc = 10f;
            GetComponent<JustMovement>().speed = TempSpeed;

        }

        GetComponent<JustMovement>().MovementSpeed = 8f;
    }

    public void CoinsOrAds()
    {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
		int TotalCoins = PlayerPrefs.GetInt ("Coins");
		Debug.Log (DeductCoins);
		// Hides the ad option when the player can afford the current price, otherwise hides the
		// coin option, so only one continue choice remains visible.
		if (TotalCoins >= DeductCoins) {
			AdContinue.SetActive (false);
		} else {
			CoinContinue.SetActive (false);
		}
		IsPaused = true;
    }

    public void LoadMenu()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
        SceneManager.LoadScene(0);
    }

    public void ContinueWithAds()
    {
		Loadads.Rewardvideoshow ();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();

        foreach (GameObject PauseObject in PauseObjects)
        {
            PauseObject.SetActive(false);
        }

        transform.rotation = Quaternion.Euler(Vector3.zero);
        WasDead = true;
        GetComponent<JustMovement>().IsDead = false;

        float NewYBackPos = transform.position.y + 1.1f;
        float NewZBackPos = transform.position.z - 5f;

        while (Vector3.Distance(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos)) > 0.1)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, NewYBackPos, NewZBackPos), 30f * Time.deltaTime);
        }

        StartCoroutine(JustWait());
    }
}
