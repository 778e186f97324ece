using UnityEngine;

namespace EVP
{
/// <summary>
/// The player's state in a level, shared as static flags with the car and the menu.
/// </summary>
public class myPlayController : MonoBehaviour
{

	/// <summary>
	/// The player starts in the car.
	/// </summary>
	public static bool isCar = true;

	public static bool isLevelComplete = false;

	public static bool isGameOver = false;

	/// <summary>
	/// Set when leaving a level for the next one, so the menu opens on level selection.
	/// </summary>
	public static bool isnext = false;
}
}
