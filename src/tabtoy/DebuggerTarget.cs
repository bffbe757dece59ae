/*
 * Log target whose WriteLog override drops every message it receives.
 */
namespace tabtoy
{
    public class DebuggerTarget : LogTarget
    {
        public override void WriteLog(LogLevel level, string msg)
        {
        }
    }
}
