namespace tabtoy
{
    /// <summary>
    /// Table logger used by the generated config classes; errors go to the Unity console.
    /// </summary>
    public class Logger
    {
        public void ErrorLine(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(LogTarget.LevelToString(LogLevel.Error) + string.Format(format, args));
        }
    }
}
