/*
 * Highlights the tapped object named "Cube" in red and restores the previously highlighted cube to
 * a fixed blue, keeping the current selection in the cube field between taps.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CubeSelect : MonoBehaviour {

	GameObject cube;

	void OnEnable(){
		EasyTouch.On_SimpleTap  += On_SimpleTap;
	}
	
	void OnDisable(){
		EasyTouch.On_SimpleTap  -= On_SimpleTap;
	}

	// Use this for initialization
	void Start () {
		cube = null;
	}

	private void On_SimpleTap(Gesture gesture){
		if (gesture.pickedObject != null && gesture.pickedObject.name == "Cube") {
			// Restores the old selection first, so only one cube is red at a time.
			ResteColor ();
			cube = gesture.pickedObject;
			cube.GetComponent<Renderer>().material.color = Color.red;
		}
	}

	private void ResteColor(){
		if (cube != null) {
			cube.GetComponent<Renderer>().material.color = new Color (60f / 255f, 143f / 255f, 201f / 255f);
		}
	}

}
