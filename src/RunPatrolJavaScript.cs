using UnityEngine;

/// <summary>
/// An enemy's chase, enabled by PlayerProximitySwitch while the player is near.
/// </summary>
public class RunPatrolJavaScript : MonoBehaviour {
}
