/*
 * Drives the red-packet panels through clicks and waits: the lottery wheel, the box, the
 * new-player packet, daily tasks, sign-in and the settings toggles. Win is the shared path: it
 * sets the balance, clicks a claim button, waits for the ad and reward, reads the gain from
 * HB_DataManager, and checks the end panel shows it to two decimals before closing. The amount
 * paid depends on the balance before the claim, so tests step the balance through tiers and check
 * the prize or range for each, along with the daily counters, video count and red dots that
 * follow.
 */
using System.Linq;
using proGiveMeALoop;
using proParkingTycoon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The reward panels, daily tasks, sign-in and settings.</summary>
public class RewardPanelTests : TestHost
{
    /// <summary>
    /// Always the data of the current HB_DataManager instance, so it follows a Restart.
    /// </summary>
    static HB_JsonData Data => HB_DataManager.Instance.data;

    static string TextAt(string path) => Find(path).GetComponent<Text>().text;

    /// <summary>Sets the balance, clicks, lets the ad and the reward run, and answers what was won.</summary>
    static double Win(double balance, string button, float seconds)
    {
        Data.TotleRedMoney = balance;
        Click(button);
        Wait(seconds);
        // e.g. balance 70 and a new total of 71.5 give 1.5, which the panel must show as 1.50 with
        // its unit.
        double won = Data.TotleRedMoney - balance;
        Assert.Equal(((float)won).ToString("f2") + "元", TextAt("PanelRedPackEnd/Bg/txtMoney"));
        Click("btnClose");
        return won;
    }

    [Fact]
    public void WheelSpinsAfterTheAdAndPaysTheStopAngleOfTheBalanceTier()
    {
        Save(redPacket: d => { d.isXinRen = true; d.vedioCount = 2; });
        StartGame();
        // Claims the new-player packet that opens on start, before the wheel is opened.
        Win(0, "btnLingQu", 0.2f);
        Click("roundBtn");

        // Each prize with the angle that the pointer stops on.
        (double prize, float angle)[][] tiers =
        {
            new[] { (10d, 0f), (5d, 180f), (1.5d, 315f) }, new[] { (0.8d, 225f), (1.5d, 315f), (0.6d, 135f) },
            new[] { (0.6d, 135f), (0.3d, 270f) }, new[] { (0.04d, 45f), (0.08d, 90f) },
        };
        // Balances 0, 70, 80 and 90 select the four tiers in turn; each spin must pay one of its
        // tier's listed prizes.
        double[] balances = { 0, 70, 80, 90 };
        for (int i = 0; i < tiers.Length; i++)
        {
            double won = Win(balances[i], "btnLottery", 4);
            // The prize won picks out its entry, and the pointer must rest on that entry's angle
            // within 0.1°.
            float angle = Assert.Single(tiers[i], p => System.Math.Abs(p.prize - won) < 1e-4).angle;
            NearAngle(angle, Find("PanelLottery/Bg/ZhiZhen").transform.localEulerAngles.z, 0.1f);
        }
        // Four spins leave 16; vedioCount goes from 2 to 7, one for the packet and four for the
        // spins.
        Assert.Equal(16, Data.dayLotteryCount);
        Assert.Equal(7, Data.vedioCount);
        Assert.Equal("16", TextAt("PanelLottery/txtCount"));

        // An ad closed before its reward spins nothing and leaves the button usable.
        welvabex.LyAds.rewarded = false;
        try { Click("btnLottery"); Wait(4); }
        finally { welvabex.LyAds.rewarded = true; }
        Assert.Null(Panel<PanelRedPackEnd>());
        Assert.Equal(16, Data.dayLotteryCount);

        // With one spin left, the paid spin takes the count to 0 and a further click spins
        // nothing, leaving play possible once closed.
        Data.dayLotteryCount = 1;
        Win(0, "btnLottery", 4);
        Click("btnLottery");
        Wait(4);
        Assert.Null(Panel<PanelRedPackEnd>());
        Assert.Equal(0, Data.dayLotteryCount);
        Click("btnClose");
        Assert.True(BSKPlayerCtrl.Instance.isCanPlay);
    }

    [Fact]
    public void BoxPaysInTheRangeOfTheBalanceTier()
    {
        Save(redPacket: d => d.dayBoxCount = 5);
        StartGame();
        Click("boxBtn");

        // Balance 0 pays 5 to 12; balance 60 may land in either of two ranges, so both are
        // accepted.
        Assert.InRange(Win(0, "btnLingQu", 0.2f), 5, 12);
        double won = Win(60, "btnLingQu", 0.2f);
        Assert.True(won >= 5 && won <= 6 || won >= 0.8 && won <= 1.5, won.ToString());
        Assert.InRange(Win(70, "btnLingQu", 0.2f), 0.8, 1.5);
        Assert.InRange(Win(80, "btnLingQu", 0.2f), 0.3, 0.6);
        Assert.InRange(Win(90, "btnLingQu", 0.2f), 0.04, 0.08);
        // Five claims use all five daily boxes and add five videos.
        Assert.Equal(0, Data.dayBoxCount);
        Assert.Equal(5, Data.vedioCount);
        Assert.Equal("0", TextAt("PanelRedBox/Bg/txtCount"));
    }

    [Fact]
    public void NewPlayerPacketPaysOnceClaimedAndCountsACloseOtherwise()
    {
        StartGame();
        Assert.InRange(Win(0, "btnLingQu", 0.2f), 5, 12);
        // Claiming the packet clears isXinRen and counts one video and no close.
        Assert.Equal((0, 1, false), (Data.closePageCount, Data.vedioCount, Data.isXinRen));

        // Closing without claiming adds one to closePageCount, 2 to 3, and also clears isXinRen;
        // the Restart reads this back from the save.
        Save(redPacket: d => { d.isXinRen = true; d.closePageCount = 2; });
        Restart();
        StartGame();
        Click("btnClose");
        Restart();
        Assert.Equal((3, 0, false), (Data.closePageCount, Data.vedioCount, Data.isXinRen));
    }

    [Fact]
    public void TaskAtOneCanBeClaimedOnceAndItsRedDotGoes()
    {
        // Only a task in state 1 changes when claimed, to 2; clicks on tasks in state 0 or 2 leave
        // them as they are, so tasks become {2, 0, 2, 0}.
        Save(redPacket: d => { d.tasks = new[] { 1, 0, 2, 0 }; d.dayOnlineTime = 12; d.dayOpenHBCount = 2; });
        StartGame();
        Click("taskBtn");

        Assert.Equal("在线10分钟(12/10)", TextAt("task0/txtTask"));
        Assert.Equal("打开红包5次(2/5)", TextAt("task2/txtTask"));
        Click("task1/btnGet");
        Click("task2/btnGet");
        Click("task0/btnGet");
        Click("btnClose");
        // After the wait the task button's animator is off, as nothing is left to claim.
        Wait(5);

        Assert.False(Find("taskBtn").GetComponent<Animator>().enabled);
        Restart();
        Assert.Equal(new[] { 2, 0, 2, 0 }, Data.tasks);
    }

    [Fact]
    public void SignInOncePerDay()
    {
        // Signed the day before with count 4; the second click on the same day logs the refusal
        // line exactly once.
        Save(redPacket: d => { d.signDate = DaysAgo(1); d.signCount = 4; });
        StartGame();
        Click("signBtn");
        Click("btnSign");
        Click("btnSign");
        Click("btnClose");
        Wait(5);

        Assert.Single(Log.Split('\n'), line => line.Contains("今天已经签到过了"));
        Assert.False(Find("signBtn").GetComponent<Animator>().enabled);
        Restart();
        // After the restart the sign date is today and the count 5.
        Assert.Equal((Today, 5), (Data.signDate, Data.signCount));
    }

    [Fact]
    public void SettingsSwitchMusicAndSound()
    {
        Save();
        StartGame();
        // Index 1 follows btnMusic and the BGSoundSwitch pref; index 0 follows btnSound and
        // FMouseSwitch.
        AudioSource[] sources = ToolsManager.Instance.GetComponents<AudioSource>();
        Click("setBtn");

        Click("btnMusic");
        // Each click flips the switch, stored as the string true or false, and starts or stops the
        // music with it.
        Assert.Equal(("true", true), (PlayerPrefs.GetString("BGSoundSwitch"), sources[1].isPlaying));
        Click("btnMusic");
        Assert.Equal(("false", false), (PlayerPrefs.GetString("BGSoundSwitch"), sources[1].isPlaying));
        Click("btnSound");
        Assert.False(sources[0].isPlaying);
        Click("btnClose");
        Assert.Equal(("true", true), (PlayerPrefs.GetString("FMouseSwitch"), sources[0].isPlaying));
        Assert.Null(Panel<PanelSetting>());
    }
}
