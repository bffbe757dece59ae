using System.IO;
using LitJson;
using UnityEngine;
using welvabex;

/// <summary>
/// The red-packet save, kept as JSON like DataManager's, with its daily reset.
/// </summary>
public class HB_DataManager : Singleton<HB_DataManager>
{
    public HB_JsonData data;

    string defaultJsonPath;

    /// <summary>
    /// The first load of a day counts one more login day and starts the day's counters afresh.
    /// </summary>
    protected override void Init()
    {
        defaultJsonPath = Application.persistentDataPath + "/hb_Data.json";
        data = File.Exists(defaultJsonPath) ? JsonMapper.ToObject<HB_JsonData>(File.ReadAllText(defaultJsonPath)) : new HB_JsonData();

        int today = GameSign.getCurrentDate();
        if (data.firstLoadDate == 0)
        {
            data.firstLoadDate = today;
        }
        if (data.loadDate != today)
        {
            data.loadDate = today;
            data.loadDayCount++;
            data.loadDayCountBy5Dime++;
            data.loadDayCountBy5Yuan++;
            data.loadDayCountBy10Yuan++;
            data.dayLotteryCount = 20;
            data.dayBoxCount = 20;
            data.dayOpenHBCount = 0;
            data.dayOnlineTime = 0;
            data.dayPassLvCount = 0;
            data.dayBallCount = 0;
            data.tasks = new int[4];
        }
        SaveByJson();
    }

    protected override void UnInit()
    {
    }

    public void SaveByJson()
    {
        File.WriteAllText(defaultJsonPath, JsonMapper.ToJson(data));
    }

    public bool JudgeTime(int date)
    {
        return date == GameSign.getCurrentDate();
    }

    /// <summary>
    /// Counts one step for each looping withdraw task whose current step is this type.
    /// </summary>
    public void UpdateWithdrawTaskDate(TaskDateType type)
    {
        if (data.isLoopTaskBy5Dime && data.taskIndexBy5Dime == (int)type)
        {
            data.taskDateBy5Dime[data.taskIndexBy5Dime]++;
        }
        if (data.isLoopTaskBy5Yuan && data.taskIndexBy5Yuan == (int)type)
        {
            data.taskDateBy5Yuan[data.taskIndexBy5Yuan]++;
        }
        if (data.isLoopTaskBy10Yuan && data.taskIndexBy10Yuan == (int)type)
        {
            data.taskDateBy10Yuan[data.taskIndexBy10Yuan]++;
        }
        SaveByJson();
    }
}
