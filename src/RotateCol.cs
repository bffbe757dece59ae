using UnityEngine;

public class RotateCol : MonoBehaviour
{
    public int rotateSpeed = 60 ;
    public Zhou zhou;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        switch(zhou)
        {
            case Zhou.x:
                // The step is scaled by Time.deltaTime, so rotateSpeed is in degrees per second.
                // The default of 60 gives one full turn every 6 s at any frame rate, about the
                // local axis.
                transform.Rotate(Vector3.right, rotateSpeed * Time.deltaTime);
                break;
            case Zhou.y:
                transform.Rotate(Vector3.up,rotateSpeed * Time.deltaTime);
                break;
            case Zhou.z:
                transform.Rotate(Vector3.forward,rotateSpeed * Time.deltaTime);
                break;
            // Any other axis value leaves the object still.
            default:
                break;
        }
    }

   
}
