/*
 * Native bindings for ranking, scores, user profile data and goods counts, each scoped by a
 * mode_id string. Two calls hand back native memory through ref IntPtr outputs, and each has a
 * matching cleanup call that takes that same pointer. Scores cross as strings, whether submitted
 * or read back, and goods are addressed by integer ids. User data goes in as an IntPtr argument.
 */
using System.Runtime.InteropServices;

namespace welvabex
{
    internal class GameRank_c
    {
        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_updateRankInfoLocal(
                string mode_id, string rank_mode);

        /// <summary>
        /// Blocks the calling thread if the native side runs synchronously; the int result is
        /// returned unchanged.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_updateRankInfoNetSync(
            string mode_id, string rank_mode);

        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_submitRankScoreSync(
            string mode_id, string score);

        /// <summary>
        /// On return, rankItemArr points at native memory holding rankItemArrSize entries.
        /// Welvabex_GameRank_cleanupRankInfo takes that pointer by ref.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_getRankInfo(
            string mode_id, string rank_mode,
            ref System.IntPtr rankItemArr,
            ref int rankItemArrSize);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_cleanupRankInfo(
            ref System.IntPtr rankItemArr);

        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_getSelfRankId(
            string mode_id, string rank_mode);

        /// <summary>
        /// The StringBuilder is marshalled as a caller-owned output buffer. Its capacity should be
        /// at least paramBufferSize so the native write stays in bounds, and the text comes back as
        /// a string.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_getSelfRankScore(
                string mode_id, string rank_mode, System.Text.StringBuilder paramBuffer, int paramBufferSize);

        /// <summary>
        /// userParams is passed as a raw pointer; the marshaller neither copies nor frees what it
        /// points at.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_setDefaultUserInfo(
            string mode_id, System.IntPtr userParams);

        /// <summary>
        /// userInfo_c is filled with a native pointer. Welvabex_GameRank_cleanupUserInfo takes the
        /// same pointer by ref.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_getSelfInfo(
                string mode_id,
            ref System.IntPtr userInfo_c);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_cleanupUserInfo(
                ref System.IntPtr userInfo_c);

        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_submitUserInfoSync(
            string mode_id, System.IntPtr userParams);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_setDefaultGoodsNum(
            string mode_id, int goodsId, int goodsNum);

        [DllImport("welvabex")]
        internal static extern int
            Welvabex_GameRank_getSelfGoods(
            string mode_id, int goodsId, int defNum);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_setSelfGoods(
            string mode_id, int goodsId, int goodsNum);

        [DllImport("welvabex")]
        internal static extern void
            Welvabex_GameRank_addSelfGoods(
            string mode_id, int goodsId, int goodsNum, int defNum);

        /// <summary>
        /// Unlike the other goods calls, this returns a bool, marshalled as a 4-byte BOOL by
        /// default.
        /// </summary>
        [DllImport("welvabex")]
        internal static extern bool
            Welvabex_GameRank_useSelfGoods(
            string mode_id, int goodsId, int goodsNum, int defNum);

    }
}
