/*
 * Native entry points for a string-to-string map. Init returns an IntPtr handle, which setValue
 * and cleanup then take as their first argument.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class CMap_c
    {
        [DllImport("welvabex")]
        internal static extern System.IntPtr welvabex_cmap_init_str_str();
        
        [DllImport("welvabex")]
        internal static extern void welvabex_cmap_setValue_str_str(System.IntPtr cmap, string key, string value);
        
        [DllImport("welvabex")]
        internal static extern void welvabex_cmap_cleanup(System.IntPtr cmap);
    }
}
