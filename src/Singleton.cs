/// <summary>
/// A plain singleton, made on first use and then initialised.
/// </summary>
public abstract class Singleton<T> where T : Singleton<T>, new()
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new T();
                s_instance.Init();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Lets the instance go; the next use makes and initialises a new one.
    /// </summary>
    public static void Release()
    {
        if (s_instance != null)
        {
            s_instance.UnInit();
            s_instance = null;
        }
    }

    protected abstract void Init();

    protected abstract void UnInit();
}
