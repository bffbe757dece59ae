/*
 * Declares the callback and data types of a platform SDK layer. Delegates cover ad readiness and
 * closing, login, sharing, app lifecycle, music pause and resume, anti-addiction info, and splash
 * and exit prompts. Interfaces describe promoted-app and native-ad data, and enums cover log
 * priority, share platforms and share results. Structs are laid out for native interop. The
 * withdraw panel wraps lambdas in OnLoginSuccessListener and OnLoginFailListener.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    public delegate void AdReadyChangedCallback(bool isReady);
    /// <summary>
    /// The internal C-prefixed delegates carry plain ints and strings (result codes, reasons,
    /// timestamp, token, openId), while the public ones hand over managed types such as LoginInfo
    /// and ShareResponse.
    /// </summary>
    internal delegate void COnLoginFinishListener(int result, string reason, int timestamp, string token, string openId);
    internal delegate void CShareResponseCallback(int result, string reason);

    public delegate void OnAdClosedCallback(bool isReward);
    public delegate void OnAwakenListener();
    public delegate void OnBecameBackgroundListener();
    public delegate void OnBecameForegroundListener();
    public delegate void OnGetAntiAddictionInfoCallback(int resultCode, string realName, int age);
    public delegate void OnJumpReturnCallback();
    public delegate void OnLoginFailListener(string reason);
    public delegate void OnLoginSuccessListener(LoginInfo loginInfo);
    public delegate void OnPauseMusicFunc();
    public delegate void OnResumeMusicFunc();
    public delegate void OnSplashScreenFinishListener();
    public delegate void OpenAdResultCallback(bool isSuccess);
    public delegate void OpenExitGameCallback(bool isConfirmExit);
    public delegate void ShareResponseCallback(ShareResponse shareResponse);

    /// <summary>
    /// 推广应用数据
    /// </summary>
    public interface IPromoteAppData
    {
        string getTitle();
        string getDesc();
        string getPosition();
        string getIconUrl();
        string getIconPath();
        bool open();
    }

    /// <summary>
    /// 原生广告数据
    /// </summary>
    public interface NativeAdData
    {
        string getTitle();
        string getDesc();
        string getIconUrl();
        string getImgUrl();
        string getLogoUrl();
        void onExposured();
        void onClicked();
        void destroy();
    }

    public enum LogPriority
    {
        Log,
        Debug,
        Info,
        Warn,
        Assert,
        Error,
        Exception,
    }

    public enum SharePlatform
    {
        /// <summary>
        /// WeChat starts at 1, so the rest run from 2 to 5 and the default value 0 names no
        /// platform.
        /// </summary>
        WeChat = 1,
        WeChat_Circle,
        WeChat_Favorite,
        QQ,
        QZONE,
    }

    public enum ShareResult
    {
        Success,
        Fail,
        Cancel,
    }

    public struct ShareResponse
    {
        public ShareResult shareResult;
        public string reason;
    }

    /// <summary>
    /// Field order is the memory layout, since structs default to sequential layout; changing the
    /// order or sizes changes what native code reads. The score arrives as a string.
    /// </summary>
    internal struct RankItem_c
    {
        public int rankId;
        /// <summary>
        /// ByValTStr embeds each string as a fixed buffer of SizeConst characters, including the
        /// terminator, so longer values are cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string userName;
        public int sex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string headImgUrl;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string score;
    }

    internal struct UserInfo_c
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string userName;
        public int sex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string headImgUrl;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string score_week;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string score_all;
    }
}
