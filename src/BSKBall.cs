using UnityEngine;

/// <summary>
/// A basketball.
/// </summary>
public class BSKBall : MonoBehaviour
{
    /// <summary>
    /// The ball starts at rest.
    /// </summary>
    public void Info()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }
}
