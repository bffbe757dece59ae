/*
 * Native advertising bindings covering several ad kinds. Full-screen and banner ads have readiness
 * checks, a global on/off switch, and open and close by position name. Express ads are loaded and
 * then opened with placement values and callbacks. Native ad data is loaded per position, then
 * fetched one item at a time as an int id; that id is what the value, exposure, click and destroy
 * calls take. String values are read back through caller-supplied StringBuilder buffers.
 */
using System.Runtime.InteropServices;
using welvabex;

namespace welvabex
{
    internal class LyAds_c
    {
        /// <summary>
        /// Callback shape for an ad closing. The int key is the same kind of value the open calls
        /// take as their last argument.
        /// </summary>
        internal delegate void COnAdClosedCallback(bool isReward, int key);

        /// <summary>
        /// Callback shape for the open result, carrying the same int key.
        /// </summary>
        internal delegate void COpenAdResultCallback(bool isSuccess, int key);

        [DllImport("welvabex")]
        internal static extern bool
        Welvabex_Ads_isAdReady(string adPositionName);

        [DllImport("welvabex")]
        internal static extern bool
        Welvabex_Ads_isAdReady2(string adPositionName, string type);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_switchOnAd();

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_switchOffAd();

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_openAd(string adPositionName);

        /// <summary>
        /// Both delegates are marshalled as function pointers. Callers must keep the delegate
        /// instances referenced until native code stops calling them, otherwise they may be garbage
        /// collected while native code still holds the pointers.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_openAd2(
            string adPositionName,
            COpenAdResultCallback openResultCallback,
            COnAdClosedCallback onAdCloseCallback,
            int key);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_closeAd(string adPositionName);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_closeAllBannerAd();

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_loadExpressAd(
                string adPositionName,
                int percentWidth,
                int percentHeight);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_openExpressAd(
                string adPositionName,
                int percentWidth,
                int percentHeight,
                int percentLeft,
                int percentTop,
                COpenAdResultCallback openAdResultCallback,
                COnAdClosedCallback onAdClosedCallback,
                int key);

        /// <summary>
        /// param is filled by native code; give it a capacity of at least paramSize so the write
        /// stays in bounds.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_getAdPositionParam(
                string adPositionName,
                string valueName,
                System.Text.StringBuilder param,
                int paramSize);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_Ads_getVideoLimitOpenNum();

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_loadNativeAdData(string adPositionName, int count);

        [DllImport("welvabex")]
        internal static extern int
        Welvabex_Ads_getLoadedNativeAdDataCount(string adPositionName);

        /// <summary>
        /// The returned int is the id passed to getNativeAdDataValue, the exposure and click calls,
        /// and destroyNativeAdData.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern int
        Welvabex_Ads_fetchNativeAdData(string adPositionName);

        /// <summary>
        /// Like the other buffer calls, paramBuffer needs a capacity of at least paramBufferSize.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_getNativeAdDataValue(
                int nativeAdDataId,
                string key,
                System.Text.StringBuilder paramBuffer,
                int paramBufferSize);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_nativeAdDataOnExposured(
                int nativeAdDataId,
                string from);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_nativeAdDataOnClicked(
                int nativeAdDataId,
                string from);

        [DllImport("welvabex")]
        internal static extern void
        Welvabex_Ads_destroyNativeAdData(
                int nativeAdDataId);
    }
}
