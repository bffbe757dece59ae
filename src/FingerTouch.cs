using UnityEngine;

/// <summary>
/// The marker of one finger's touch.
/// </summary>
public class FingerTouch : MonoBehaviour
{
    public int fingerIndex;

    public void InitTouch(int finger)
    {
        fingerIndex = finger;
        gameObject.name = "Finger" + finger;
    }
}
