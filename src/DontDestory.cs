using UnityEngine;
using UnityEngine.Video;

public class DontDestory : MonoBehaviour
{
    private void Awake()
    {
        // This keeps the object alive across scene loads, so one instance persists for the whole
        // session.
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
