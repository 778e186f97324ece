using UnityEngine;

/// <summary>
/// The car's engine. racePressed holds the race boost on.
/// </summary>
public class EngineScript : MonoBehaviour
{

	public static bool racePressed = false;
}
