/*
 * Runs withdrawals end to end against a local GameServer started for each test on ServerPort, with
 * the sign-in open id taken from the WELVABEX_OPENID environment variable. Withdraw opens the
 * panel, optionally picks an amount, clicks withdraw and waits for the next toast line, returning
 * only what was logged after the click. ServerTotal reads what the server holds for a user, so
 * tests check both the game's balance and the server's record. Dispose stops the server and clears
 * the variable, and Serve swaps the server for one started with another key.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using proGiveMeALoop;
using UnityEngine;
using UnityEngine.UI;
using WeChatNetwork;
using Xunit;

/// <summary>Withdrawing through the sign-in and the game server stand-in, and NetMono's test keys.</summary>
public class WithdrawTests : TestHost
{
    const string User = "100680960";
    /// <summary>
    /// Started in the field initializer, which runs before the constructor body, so each test
    /// instance has its own running server.
    /// </summary>
    HttpListener m_server = GameServer.Program.Start(ServerPort, "YOUR_SIGN_KEY");

    public WithdrawTests() => Environment.SetEnvironmentVariable("WELVABEX_OPENID", User);

    public override void Dispose()
    {
        m_server.Stop();
        Environment.SetEnvironmentVariable("WELVABEX_OPENID", null);
        base.Dispose();
    }

    /// <summary>
    /// Blocks on Result and returns the raw response body, which tests search for total_amount.
    /// </summary>
    static string ServerTotal(string openId = User) => new HttpClient().GetStringAsync($"http://127.0.0.1:{ServerPort}/login/get_wx_login_user_msg?user_id={openId}").Result;

    string Withdraw(string item = null)
    {
        Click("withdrawBtn");
        if (item != null) Click(item);
        // The log length before the click marks where this withdrawal's output begins.
        int before = Log.Length;
        Click("btnWithdraw");
        WaitFor(() => Log.Substring(before).Contains("[toast]"));
        return Log.Substring(before);
    }

    /// <summary>A WeChat open id is text; the server gives it the user id that the claim is for.</summary>
    [Theory]
    [InlineData(User)]
    [InlineData("oWx3k_TextOpenId")]
    public void WithdrawingThatMeetsItsConditionsSignsInAsksTheServerAndLowersTheBalance(string openId)
    {
        Environment.SetEnvironmentVariable("WELVABEX_OPENID", openId);
        // Level 30 and balance 10 meet the conditions for item0: withdrawing 0.3 takes 10.00 to
        // 9.70 and the server records a total_amount of 30.
        Save(game: d => d.currentLv = 30, redPacket: d => d.TotleRedMoney = 10);
        StartGame();
        Click("withdrawBtn");
        // The open withdraw panel pauses the game.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("10.00元", Find("txtAllMoney").GetComponent<Text>().text);
        Assert.Equal(new[] { "0.3元", "5元", "10元", "100元", "200元", "300元" },
            UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent.parent.name == "Grids").Select(t => t.text));
        Click("Grids/item2");
        // At saved level 30, item2's level condition reads 29 of 100.
        Assert.Equal("1.通关100关(29/100)", Find("txtTiaoJian1").GetComponent<Text>().text);

        Assert.Contains("[toast] 提现成功", Withdraw("Grids/item0"));
        Assert.Equal("9.70元", Find("txtAllMoney").GetComponent<Text>().text);
        Assert.Contains("\"total_amount\":30", ServerTotal(openId));
        Click("btnClose");
        Assert.Equal(1, Time.timeScale);
        Assert.True(BSKPlayerCtrl.Instance.isCanPlay);
        Restart();
        // is3Withdraw is set by the small withdrawal; the third case below shows a save with it
        // set is refused.
        Assert.Equal(9.7, HB_DataManager.Instance.data.TotleRedMoney, 5);
        Assert.True(HB_DataManager.Instance.data.is3Withdraw);
    }

    [Fact]
    public void EachRefusalGivesItsToastAndLeavesTheButtonUsable()
    {
        (Action<GameData>, Action<HB_JsonData>, Action, string)[] cases =
        {
            (g => g.currentLv = 30, h => h.TotleRedMoney = 0.1, null, "当前可提现金额不足"),
            (g => g.currentLv = 10, h => h.TotleRedMoney = 10, null, "不满足条件，要完成条件才能提现"),
            (g => g.currentLv = 30, h => { h.TotleRedMoney = 10; h.is3Withdraw = true; }, null, "不满足条件，要完成条件才能提现"),
            (g => g.currentLv = 30, h => h.TotleRedMoney = 10, () => Environment.SetEnvironmentVariable("WELVABEX_OPENID", null), "登录微信失败:"),
            (g => g.currentLv = 30, h => h.TotleRedMoney = 10, () => Serve("another key"), "提现失败"),
            (g => g.currentLv = 30, h => h.TotleRedMoney = 10, () => { Serve("YOUR_SIGN_KEY"); TakeBonus(90); }, "提现超过总额"),
        };
        // Cases: too little balance, too low a level, is3Withdraw already set, no open id, a
        // server with another key, and a server whose total TakeBonus has raised by 90. Each
        // writes a save and restarts, restores the open id, then runs its setup step; the button
        // stays enabled and the balance stays 10 after every refusal.
        foreach (var (game, redPacket, before, toast) in cases)
        {
            Save(game, redPacket);
            Restart();
            Environment.SetEnvironmentVariable("WELVABEX_OPENID", User);
            StartGame();
            before?.Invoke();
            Assert.Contains("[toast] " + toast, Withdraw());
            Assert.True(Find("btnWithdraw").GetComponent<Button>().enabled, toast);
        }
        Assert.Equal(10, HB_DataManager.Instance.data.TotleRedMoney);
    }

    void Serve(string key)
    {
        m_server.Stop();
        // The new listener takes the same port.
        m_server = GameServer.Program.Start(ServerPort, key);
    }

    /// <summary>Through the game's own client, as NetMono's test key does.</summary>
    static void TakeBonus(int amount)
    {
        bool done = false;
        // Goes through the game's WeChatSingleton client with the numeric user id, and waits until
        // its callback sets done.
        WeChatSingleton.Instance.WeChatTakeBonus(int.Parse(User), amount, true, info => done = true);
        WaitFor(() => done);
    }

    [Fact]
    public void NetMonoTestKeysReachTheServer()
    {
        StartGame();
        // After key D, mouse 1 and mouse 2 the server holds 30 for the user; a further key D
        // brings it back to 0.
        foreach (string command in new[] { "key D", "mouse 1", "mouse 2" }) Key(command);
        Assert.Contains($"回来的内容：0  id:{User}", Log);
        Assert.Contains("\"total_amount\":30", ServerTotal());
        Key("key D");
        Assert.Contains("\"total_amount\":0", ServerTotal());

        // Outside a development build the test keys send nothing.
        EngineHost.DebugBuild = false;
        // With DebugBuild off, mouse 2 runs and a wait follows whose condition never holds; the
        // server total stays 0.
        Example.Game.Run("mouse 2", Console.Out, false);
        WaitFor(() => false, 1);
        Assert.Contains("\"total_amount\":0", ServerTotal());
    }

    /// <summary>A test key, then frames until the game prints the server's answer.</summary>
    void Key(string command)
    {
        // Answers are counted before the command, so the wait ends only on a new one, not an
        // earlier line.
        int answers = Log.Split('\n').Count(l => l.StartsWith("回来的内容：0"));
        Example.Game.Run(command, Console.Out, false);
        WaitFor(() => Log.Split('\n').Count(l => l.StartsWith("回来的内容：0")) > answers);
    }
}
