/*
 * Returns this object to the ObjPool pool delay seconds after each enable.
 */
using UnityEngine;

public class RecycleTX : MonoBehaviour {
    public float delay = 2;
	void OnEnable () {
        Invoke("Recycle", delay);
	}
    void Recycle()
    {
        PathologicalGames.PoolManager.Pools["ObjPool"].Despawn(transform);
    }
}
