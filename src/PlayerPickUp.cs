using UnityEngine;

/// <summary>
/// The player's pickups: GameController shows each bomb (level 2) and switches off each sentry gun (level 3) once its flag is set.
/// </summary>
public class PlayerPickUp : MonoBehaviour {
	public static bool Bomb_Bool1, Bomb_Bool2, Bomb_Bool3, Bomb_Bool4;
	public static bool Gun1, Gun2, Gun3, Gun4;
}
