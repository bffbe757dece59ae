using UnityEngine;
using DG.Tweening;

public class Move : MonoBehaviour
{
    public float speed = 1.5f;
    public float spacing = 1f;
    private Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        // pos is the target the object glides toward. It starts at the current position so nothing
        // moves until a key is pressed.
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // D shifts the target toward negative x and A toward positive x. Repeated presses stack,
        // so the target can run ahead of the object.
        if(Input.GetKeyDown(KeyCode.D))
        {
            pos.x -= spacing;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            pos.x += spacing;
        }
        // Moves at most speed units per second toward the target: with spacing 1 and speed 1.5,
        // one step takes about 0.67 s.
        transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
    }
}
