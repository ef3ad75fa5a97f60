using UnityEngine;

/// <summary>
/// Holds data only; it has no behaviour of its own.
/// </summary>
public class RCCAIBrakeZone : MonoBehaviour {

	public float targetSpeed = 50f;			// Target speed to brake on this trigger.
	
}
