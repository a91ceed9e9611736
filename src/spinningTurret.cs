using UnityEngine;

/// <summary>
/// A sentry gun's turret, disabled by GameController with its gun.
/// </summary>
public class spinningTurret : MonoBehaviour {
}
