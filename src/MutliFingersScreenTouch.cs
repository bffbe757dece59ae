/*
 * For each touch that starts on empty space, spawns touchGameObject at depth 5 under the finger
 * and passes that finger's index to its FingerTouch.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MutliFingersScreenTouch : MonoBehaviour {

	public GameObject touchGameObject;

	void OnEnable(){
        EasyTouch.On_TouchStart += On_TouchStart;
	}
	
	void OnDisable(){
        EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void On_TouchStart (Gesture gesture) {
		if (gesture.pickedObject == null) {
			Vector3 pos = gesture.GetTouchToWorldPoint (5);
			GameObject go = Instantiate (touchGameObject,pos, Quaternion.identity);
			go.GetComponent<FingerTouch>().InitTouch(gesture.fingerIndex);
		}
	}
	
}
