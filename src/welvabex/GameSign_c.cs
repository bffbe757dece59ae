/*
 * Native bindings for daily sign-in state keyed by mode_id. Dates cross as plain ints:
 * getCurrentDate and getLastSignDate return them, and getIntervalDay takes two of them. Sign
 * counts can be read and reset, and isNeedSign returns a bool marshalled as a 4-byte BOOL.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class GameSign_c
    {
        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_getLastSignDate(string mode_id);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_getSignNum(string mode_id);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_GameSign_resetSignNum(string mode_id);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_getCurrentDate();

        [DllImport("welvabex")]
        internal static extern bool
        Welvabex_GameSign_isNeedSign(string mode_id);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_signSync(string mode_id);

        /// <summary>
        /// Takes two date ints in the same form the date getters return.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_getIntervalDay(int date1, int date2);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_GameSign_getLastAndCurrentIntervalSignDay(string mode_id);
    }
}
