using UnityEngine;

/// <summary>
/// The crouching controls that FireButton switches on.
/// </summary>
public class PlayerRelativeControl2 : MonoBehaviour {
}
