using UnityEngine;

/// <summary>
/// A sentry gun: GameController flashes blood while its hit flag is set, and disables it once the player picks up its switch.
/// </summary>
public class sentryGun : MonoBehaviour {
	public static bool isDrawBloodTexture;
}
