using UnityEngine;

/// <summary>
/// RCCEnterExitPlayer.cs is needed for Enter and Exit Player - Vehicles feature.
/// Assign this script to your character's root. Character has to have "Character Controller" script for this and remove "Capsule Collider".
/// Then you can make setup a vehicle as you can watch in the tutorial video.
/// </summary>

public class RCCEnterExitPlayer : MonoBehaviour {

	private bool showGui;		//For to show operation GUI.
	public float maxRayDistance = 2f;	// Max distance for ray casting.
	
	/// <summary>
	/// Raycasting the vehicle in the view.
	/// </summary>
	void Update()
	{
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		
		RaycastHit hit;
		
		// Any collider within maxRayDistance straight ahead shows the prompt, not only vehicles.
		if (Physics.Raycast (transform.position, fwd, out hit, maxRayDistance)) {
			showGui = true;
			// Sends Act with this player to the hit object's root; DontRequireReceiver avoids an
			// error when nothing there handles it.
			if(Input.GetKeyDown(KeyCode.E))
				hit.transform.root.gameObject.SendMessage("Act",gameObject,SendMessageOptions.DontRequireReceiver);
		} else {
			showGui = false;
		}
	}
	
	/// <summary>
	/// Operation GUI.
	/// </summary>
	void OnGUI () {
		// Puts the label about 41% across and 29% down; 1920 wide gives x of about 791.
		if (showGui)
			GUI.Label (new Rect (Screen.width-(Screen.width/1.7f), Screen.height-(Screen.height/1.4f), 800, 100), "Press ''E'' key to Get In");
	}
	

}
