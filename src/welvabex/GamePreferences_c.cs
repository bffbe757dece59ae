/*
 * Native bindings for a key-value preference store. It has int, float and string getters that take
 * a fallback value, setters carrying a flush flag, and separate flush, hasKey and deleteKey calls.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class GamePreferences_c
    {
        [DllImport("welvabex")]
        internal static extern int Welvabex_GamePreferences_getInt(
            string key, int defaultValue);

        /// <summary>
        /// With default marshalling, a C# bool parameter crosses as a 4-byte Win32 BOOL, so the
        /// native side must read an int-sized boolean; the same applies to the bool returns in this
        /// class.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void Welvabex_GamePreferences_setInt(
            string key, int value,
            bool flush);

        [DllImport("welvabex")]
        internal static extern float Welvabex_GamePreferences_getFloat(
            string key, float defaultValue);

        [DllImport("welvabex")]
        internal static extern void Welvabex_GamePreferences_setFloat(
            string key, float value,
            bool flush);

        /// <summary>
        /// The string getter also receives a LyUtils.CreateStringDelegate alongside the key and
        /// fallback. Any delegate passed to native code must stay referenced for as long as native
        /// code may call it.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern string Welvabex_GamePreferences_getString(
            string key, string defaultValue, LyUtils.CreateStringDelegate stringDelegate);

        [DllImport("welvabex")]
        internal static extern void Welvabex_GamePreferences_setString(
            string key, string value,
            bool flush);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GamePreferences_flush();

        [DllImport("welvabex")]
        internal static extern bool
            Welvabex_GamePreferences_hasKey(string key);

        [DllImport("welvabex")]
        internal static extern void Welvabex_GamePreferences_deleteKey(
            string key, bool flush);
    }
}
