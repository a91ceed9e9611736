using UnityEngine;

/// <summary>
/// An enemy's patrol, enabled by PlayerProximitySwitch while the player is far.
/// </summary>
public class PatrolJavaScript : MonoBehaviour {
}
