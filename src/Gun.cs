using UnityEngine;

/// <summary>
/// The player's gun: FireButton loads and refills its rounds.
/// </summary>
public class Gun : MonoBehaviour {
	public static int currentRounds;
}
