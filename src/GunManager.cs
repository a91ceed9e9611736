using UnityEngine;

/// <summary>
/// The player's weapon system, held by FireButton.
/// </summary>
public class GunManager : MonoBehaviour {
}
