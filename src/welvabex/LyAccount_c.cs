/*
 * Native account bindings: one checks a login type, the other starts a login and reports back
 * through a callback.
 */
using System.Runtime.InteropServices;
using welvabex;

namespace welvabex
{
	internal class LyAccount_c
	{
		[DllImport("welvabex")]
		internal static extern bool
		Welvabex_Account_isSupportLogin(string loginType);

		/// <summary>
		/// The listener is marshalled as a function pointer. The delegate instance must stay
		/// referenced until it fires, or the garbage collector may free it while native code still
		/// holds the pointer.
		/// </summary>
		[DllImport("welvabex")]
		internal static extern void
		Welvabex_Account_login(string reason, COnLoginFinishListener onLoginFinishListener);
	}
}
