using UnityEngine;

/// <summary>
/// The standing controls that FireButton switches on.
/// </summary>
public class PlayerRelativeControl : MonoBehaviour {
}
