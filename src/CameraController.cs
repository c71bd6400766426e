using UnityEngine;

/// <summary>
/// Sits on the main camera and plays its click sound for the game scene's buttons.
/// </summary>
public class CameraController : MonoBehaviour
{
	public void ClickSound()
	{
		// Click sounds obey the sound flag only, as in the menu.
		if (PlayerPrefs.GetString("sound") == "true")
		{
			GetComponent<AudioSource>().Play();
		}
	}
}
