/*
 * Toggle handlers that set EasyTouch auto-select and picked-object updating, and that add or
 * remove layers 8, 9 and 10 from the 3D pickable mask.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
public class MultiLayerUI : MonoBehaviour {

	public void SetAutoSelect (bool value) {
		EasyTouch.SetEnableAutoSelect (value);
	}
	public void SetAutoUpdate (bool value) {
		EasyTouch.SetAutoUpdatePickedObject (value);
	}
	public void Layer1(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer ();
		if (value) {
			lm = lm | (1 << 8);
		} else {
			// ~(~lm | bit) equals lm & ~bit, so only this layer's bit clears. For example, mask
			// 768 (layers 8 and 9) becomes 512.
			lm = ~lm;
			lm = ~(lm | (1 << 8));
		}
		EasyTouch.Set3DPickableLayer (lm);
	}
	public void Layer2(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer ();
		if (value) {
			lm = lm | (1 << 9);
		} else {
			lm = ~lm;
			lm = ~(lm | (1 << 9));
		}
		EasyTouch.Set3DPickableLayer (lm);
	}
	public void Layer3(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer ();
		if (value) {
			lm = lm | (1 << 10);
		} else {
			lm = ~lm;
			lm = ~(lm | (1 << 10));
		}
		EasyTouch.Set3DPickableLayer (lm);
	}
}
