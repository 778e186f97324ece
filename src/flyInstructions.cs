using UnityEngine;

/// <summary>
/// The instructions of a fly zone, enabled when the car drives into the zone.
/// </summary>
public class flyInstructions : MonoBehaviour
{
}
