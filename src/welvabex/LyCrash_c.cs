/*
 * Native crash-reporting bindings. They write prioritized log lines, tag the current user scene,
 * and report exceptions with category, type, message and traceback. The second report form adds a
 * bool deciding whether the program should quit.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class LyCrash_c
    {
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_LyCrash_printLog(int priority, string text);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_LyCrash_setUserSceneTag(string userSceneTag);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_LyCrash_reportException(
            int category,
            string type, string msg, string traceback);

        /// <summary>
        /// quitProgram is marshalled as a 4-byte BOOL by default.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_LyCrash_reportException2(
            int category,
            string type, string msg, string traceback,
            bool quitProgram);
    }
}
