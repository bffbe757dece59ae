/*
 * Runs the example scene from start through the home panel. The first start shows the balance,
 * level and new-player packet, with a level, court and five balls already built behind them, and
 * that packet isn't offered again after a restart. Every home button is clicked to check that it
 * opens its panel and that closing leaves time and play running, and start and back swap the game
 * panel for home while rebuilding the level. RedDots checks the four button animators against
 * their first child for two different saves.
 */
using System.IO;
using System.Linq;
using proGiveMeALoop;
using proParkingTycoon;
using UnityEngine;
using Xunit;

/// <summary>The start, and the home panel, through the scene the example builds.</summary>
public class SceneTests : TestHost
{
    [Fact]
    public void StartOpensHomeAndTheNewPlayerPacketOnceWithALevelBehind()
    {
        StartGame();

        var show = new StringWriter();
        // The show command prints the scene's texts and open panels to the writer; the log is
        // added to the failure message.
        Example.Game.Run("show", show, false);
        Assert.True(show.ToString().Contains("Bg/txtMoney: 0.00元"), show.ToString() + Log);
        Assert.Contains("Bg/txtLevel: 第1关", show.ToString());
        Assert.Contains("[PanelRedPackStart]", show.ToString());
        Assert.True(Find("imgXinRen").activeSelf);
        Assert.NotNull(GameCtrl.Instance.LvObj);
        Assert.NotNull(GameCtrl.Instance.CourtObj);
        Assert.Equal(5, GameCtrl.Instance.balls.Count);

        // Closing the packet without claiming means the next start shows only the main panel.
        Click("btnClose");
        Assert.Null(Panel<PanelRedPackStart>());
        Restart();
        StartGame();
        Assert.NotNull(Panel<PanelRedPacketMain>());
        Assert.Null(Panel<PanelRedPackStart>());
    }

    [Fact]
    public void HomeButtonsOpenTheirPanelsAndStartAndBackSwitchWithTheGame()
    {
        Save();
        StartGame();

        Click("withdrawBtn");
        Assert.NotNull(Panel<PanelWithdraw_New>());
        Click("btnClose");
        Assert.Null(Panel<PanelWithdraw_New>());
        // Closing the withdraw panel leaves the time scale at 1.
        Assert.Equal(1, Time.timeScale);
        Click("roundBtn");
        Assert.NotNull(Panel<PanelLottery>());
        Click("btnClose");
        Click("taskBtn");
        Assert.NotNull(Panel<PanelTask>());
        Click("btnClose");
        Click("boxBtn");
        Assert.NotNull(Panel<PanelRedBox>());
        Click("btnClose");
        Click("signBtn");
        Assert.NotNull(Panel<PanelSign_New>());
        Click("btnClose");
        Click("setBtn");
        Assert.NotNull(Panel<PanelSetting>());
        Click("btnClose");
        Click("BtnPrivacy");
        Assert.Contains("the privacy policy opens", Log);
        Assert.True(BSKPlayerCtrl.Instance.isCanPlay);

        GameObject level = GameCtrl.Instance.LvObj;
        Click("startBtn");
        Assert.NotNull(Panel<PanelGame>());
        Assert.Null(Panel<PanelRedPacketMain>());
        Click("backBtn");
        // Half a second after back, home is open again and the old level has been destroyed and
        // replaced.
        Wait(0.5f);
        Assert.NotNull(Panel<PanelRedPacketMain>());
        Assert.Null(Panel<PanelGame>());
        Assert.False(level);
        Assert.NotNull(GameCtrl.Instance.LvObj);
    }

    [Fact]
    public void RedDotsFollowTheSave()
    {
        // Signed today, no boxes, 3 spins and task 0 at state 2: only the wheel shows a red dot.
        Save(redPacket: d => { d.signDate = Today; d.dayBoxCount = 0; d.dayLotteryCount = 3; d.tasks = new[] { 2, 0, 0, 0 }; });
        StartGame();
        Assert.Equal(new[] { false, false, true, false }, RedDots());

        // Signed the day before, one box, no spins and 10 levels passed: sign, box and task dots
        // on, wheel off.
        Save(redPacket: d => { d.signDate = DaysAgo(1); d.dayBoxCount = 1; d.dayLotteryCount = 0; d.dayPassLvCount = 10; });
        Restart();
        StartGame();
        Assert.Equal(new[] { true, true, false, true }, RedDots());
    }

    static bool[] RedDots() => new[] { "signBtn", "boxBtn", "roundBtn", "taskBtn" }.Select(name =>
    {
        GameObject button = Find(name);
        // Each button's animator and its first child must agree, so the returned flag stands for
        // both.
        Assert.Equal(button.GetComponent<Animator>().enabled, button.transform.GetChild(0).gameObject.activeSelf);
        return button.GetComponent<Animator>().enabled;
    }).ToArray();
}
