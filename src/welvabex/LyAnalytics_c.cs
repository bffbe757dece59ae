/*
 * Native analytics bindings. They cover profile sign-in and sign-off, player level, payment and
 * item-flow events, and level start, finish and fail. There are also custom events in four shapes:
 * id only, id with label, id with an attribute pointer, and that form plus a duration. Quantities
 * are split by type: money and counts are ints, coin amounts and prices are doubles, and level
 * identifiers and scores are strings.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class LyAnalytics_c
    {
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_profileSignIn(string uid);

        /// <summary>
        /// The two-argument form adds a provider string in front of the uid.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_profileSignIn2(string provider, string uid);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_profileSignOff();

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_setPlayerLevel(int level);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_pay(int money, double coin, string payType);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_pay2(int money, string item, int number,
            double price, string payType);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_buy(string item, int number,
            double price);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_use(string item, int number,
            double price);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_bonus(double coin, int trigger);

        /// <summary>
        /// bonus2 reports an item, quantity and price instead of a plain coin amount; both forms
        /// take an int trigger.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_bonus2(string item, int number,
            double price, int trigger);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_startLevel(string level);

        /// <summary>
        /// Level and score are strings even when numeric, so callers must format numbers before the
        /// call.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_finishLevel(string level, string score);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_failLevel(string level, string score);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_event(string eventId);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_event2(string eventId, string label);

        /// <summary>
        /// The attributes IntPtr is passed as a raw pointer; marshalling does not copy or release
        /// what it refers to.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_event3(string eventId, System.IntPtr attributes);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Analytics_event4(string eventId, System.IntPtr attributes, int duration);
    }
}
