/*
 * Gives each subclass T one shared instance, taken from the scene or created on demand; Awake
 * fills the slot only while it is empty, and OnDestroy empties it only for the object that holds
 * it.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour singleton: the live one in the scene, else a new GameObject named after T.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            // Unity's equality makes a destroyed instance count as null, so a new one is looked up
            // or created.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<T>();
                if (s_instance == null)
                {
                    s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_instance;
        }
    }

    protected virtual void Awake()
    {
        if (s_instance == null)
        {
            s_instance = (T)this;
        }
        // Init runs in every copy's Awake, including a copy that left the slot to another object.
        Init();
    }

    protected virtual void OnDestroy()
    {
        UnInit();
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    protected virtual void Init()
    {
    }

    protected virtual void UnInit()
    {
    }
}
