/*
 * Checks DataManager and HB_DataManager persistence across Restart: values written with SaveByJson
 * come back on the next start. A red-packet save from an earlier day gets its daily counters reset
 * and one more login day, while totals and the first-load date are kept. The last test records a
 * withdraw task step and restarts to see which of the three withdraw task arrays took it.
 */
using System.IO;
using Xunit;

/// <summary>The saves: game and red-packet progress saved to and read back from JSON.</summary>
public class SaveTests : TestHost
{
    [Fact]
    public void GameProgressIsWrittenOnFirstRunAndReadBackNextRun()
    {
        // A fresh run starts at level 1 and writes game_Data.json under SavePath straight away.
        Assert.Equal(1, DataManager.Instance.data.currentLv);
        Assert.True(File.Exists(Path.Combine(SavePath, "game_Data.json")));

        DataManager.Instance.data.currentLv = 7;
        DataManager.Instance.data.PlayerSkinList[2] = true;
        DataManager.Instance.SaveByJson();
        // Restart reloads from the file, so the values asserted below must have gone through JSON.
        Restart();

        Assert.Equal(7, DataManager.Instance.data.currentLv);
        Assert.True(DataManager.Instance.data.PlayerSkinList[2]);
    }

    [Fact]
    public void RedPacketSaveOfAnEarlierDayGetsTheDailyResetAndOneMoreLoginDay()
    {
        // Last loaded the day before: loadDate becomes today, loadDayCount and loadDayCountBy5Dime
        // each gain one (3 to 4, 1 to 2), lottery and box counts go to 20, online time, opens and
        // tasks go to 0, while firstLoadDate and TotleRedMoney are kept.
        Save(redPacket: d =>
        {
            d.loadDate = DaysAgo(1);
            d.firstLoadDate = DaysAgo(3);
            d.loadDayCount = 3;
            d.loadDayCountBy5Dime = 1;
            d.dayLotteryCount = 2;
            d.dayBoxCount = 0;
            d.dayOnlineTime = 15;
            d.dayOpenHBCount = 6;
            d.tasks = new[] { 2, 1, 0, 1 };
            d.TotleRedMoney = 12.5;
        });

        HB_JsonData data = HB_DataManager.Instance.data;

        Assert.Equal(Today, data.loadDate);
        Assert.Equal(DaysAgo(3), data.firstLoadDate);
        Assert.Equal(4, data.loadDayCount);
        Assert.Equal(2, data.loadDayCountBy5Dime);
        Assert.Equal(20, data.dayLotteryCount);
        Assert.Equal(20, data.dayBoxCount);
        Assert.Equal(0, data.dayOnlineTime);
        Assert.Equal(0, data.dayOpenHBCount);
        Assert.Equal(new int[4], data.tasks);
        Assert.Equal(12.5, data.TotleRedMoney);
    }

    [Fact]
    public void RedPacketSaveOfTodayKeepsItsCountersAndAFirstRunStartsTheCount()
    {
        // A first run counts one login day from today; a restart on the same day keeps both that
        // count and the lottery count.
        Assert.Equal(1, HB_DataManager.Instance.data.loadDayCount);
        Assert.Equal(Today, HB_DataManager.Instance.data.firstLoadDate);
        HB_DataManager.Instance.data.dayLotteryCount = 3;
        HB_DataManager.Instance.SaveByJson();
        Restart();

        Assert.Equal(1, HB_DataManager.Instance.data.loadDayCount);
        Assert.Equal(3, HB_DataManager.Instance.data.dayLotteryCount);
    }

    [Fact]
    public void WithdrawTaskStepCountsOnlyForTheLoopingTaskWhoseStepMatches()
    {
        Save(redPacket: d =>
        {
            // Only the By5Dime task both loops and has its step on lottery; By5Yuan loops on
            // passLv and By10Yuan sits on lottery without looping, so only the first array may
            // count.
            d.isLoopTaskBy5Dime = true;
            d.taskIndexBy5Dime = (int)TaskDateType.lottery;
            d.isLoopTaskBy5Yuan = true;
            d.taskIndexBy5Yuan = (int)TaskDateType.passLv;
            d.taskIndexBy10Yuan = (int)TaskDateType.lottery;
        });

        HB_DataManager.Instance.UpdateWithdrawTaskDate(TaskDateType.lottery);
        Restart();

        HB_JsonData data = HB_DataManager.Instance.data;
        // The step is counted at index 2 of By5Dime's five entries; the other arrays stay zero.
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, data.taskDateBy5Dime);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, data.taskDateBy5Yuan);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, data.taskDateBy10Yuan);
    }
}
