// Stand-in for the welvabex SDK's managed side (the native library is never loaded). It takes the
// game's own delegate types, so it is built into the scripts' assembly. Toasts and pages are
// written to the console; sign-in answers with the WELVABEX_OPENID setting; an ad plays nothing.
using System;
using System.Globalization;
using UnityEngine;

namespace welvabex
{
    public struct Rect
    {
        public int left, top, right, bottom;
    }

    public class LoginInfo
    {
        public string openId;
    }

    public static class LyGames
    {
        /// <summary>Host: the device's safe-area insets.</summary>
        public static Rect safeInsets;

        public static void showToast(string msg) => Console.WriteLine("[toast] " + msg);
        public static void openPrivacyPolicy() => Console.WriteLine("[page] the privacy policy opens");
        public static Rect getSafeInsets() => safeInsets;
    }

    public static class LyAccount
    {
        public static bool isSupportLogin(string loginType) => loginType == "wx";

        public static void login(string loginType, OnLoginSuccessListener onSuccess, OnLoginFailListener onFail)
        {
            string openId = Environment.GetEnvironmentVariable("WELVABEX_OPENID");
            if (string.IsNullOrEmpty(openId)) onFail("no account signed in (WELVABEX_OPENID is not set)");
            else onSuccess(new LoginInfo { openId = openId });
        }
    }

    public static class LyAds
    {
        /// <summary>Host: whether the player watches an ad to its end, so that it closes with its reward.</summary>
        public static bool rewarded = true;

        /// <summary>Reports the ad shown, then closed with or without its reward, on the next frame.</summary>
        public static void openAd(string adPositionName, OpenAdResultCallback openAdResultCallback, OnAdClosedCallback onAdClosedCallback)
        {
            EngineHost.RunNextFrame(() =>
            {
                openAdResultCallback?.Invoke(true);
                onAdClosedCallback?.Invoke(rewarded);
            });
        }
    }

    public static class GameSign
    {
        /// <summary>Today as yyyyMMdd.</summary>
        public static int getCurrentDate() => int.Parse(DateTime.Now.ToString("yyyyMMdd"));

        /// <summary>Days from date1 to date2, both yyyyMMdd.</summary>
        public static int getIntervalDay(int date1, int date2) => (Parse(date2) - Parse(date1)).Days;

        static DateTime Parse(int date) => DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
    }

    public static class LyUtils
    {
        public delegate IntPtr CreateStringDelegate(string str);
    }
}
