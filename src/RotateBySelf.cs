/*
 * Turns the object -0.5 degrees about local Z every frame.
 */
using UnityEngine;
using DG.Tweening;

public class RotateBySelf : MonoBehaviour
{

    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, -0.5f));
    }
}
