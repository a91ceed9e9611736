using UnityEngine;

/// <summary>
/// A sniper enemy: GameController flashes blood while its hit flag is set.
/// </summary>
public class SniperEnemyAI : MonoBehaviour {
	public static bool isDrawBloodTexture;
}
