/*
 * Turns a held press into an input value that ramps to 1 while pressed and back to 0 when
 * released, at sensitivity per second: at 3, about a third of a second.
 */
using UnityEngine;

public class RCCNGUIController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public float sensitivity = 3f;

	public float input;

	bool pressing;

	void OnPress (bool isPressed) {
		if(isPressed)
			pressing = true;
		else
			pressing = false;

	}

	void Update () {
		if(pressing)
			input += Time.deltaTime * sensitivity;
		else
			input -= Time.deltaTime * sensitivity;

		if(input < 0)
			input = 0;

		if(input > 1)
			input = 1;
	}
}
