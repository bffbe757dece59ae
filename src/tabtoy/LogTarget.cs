/*
 * Base log target. Its WriteLog does nothing unless a subclass overrides it, and LevelToString
 * turns a LogLevel into the prefix placed before a message.
 */
namespace tabtoy
{
    public class LogTarget
    {
        public virtual void WriteLog(LogLevel level, string msg)
        {
        }

        public static string LevelToString(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                    return "tabtoy [Debug] ";
                case LogLevel.Info:
                    return "tabtoy [Info] ";
                case LogLevel.Warnning:
                    return "tabtoy [Warn] ";
                case LogLevel.Error:
                    return "tabtoy [Error] ";
                default:
                    break;
            }

            // Any level outside the four handled cases, such as an undefined cast value, falls
            // through to the Unknown prefix.
            return "tabtoy [Unknown] ";
        }
    }
}
