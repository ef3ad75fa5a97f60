using UnityEngine;
using System.Collections.Generic;

public class RCCAIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform>();		// Braking zones list for all AI vehicles.

	/// <summary>
	/// Drawing the brake zones in the editor.
	/// </summary>
	void OnDrawGizmos()
	{
		// Each zone needs a BoxCollider; setting Gizmos.matrix per zone makes the cube at
		// Vector3.zero follow its position, rotation and scale.
		for (int i = 0; i < brakeZones.Count; i ++) {
			Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
			
			Gizmos.color = new Color(1, 0, 0, .25f);
			Vector3 scale = brakeZones[i].GetComponent<BoxCollider>().size;
			Gizmos.DrawCube(Vector3.zero, scale);
		}
	}
}
