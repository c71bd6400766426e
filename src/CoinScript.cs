using UnityEngine;

/// <summary>
/// Sits disabled on each coin; the rider enables it on contact and it takes the coin off the track.
/// </summary>
public class CoinScript : MonoBehaviour
{
	void Update()
	{
		Destroy(gameObject);
	}
}
