using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

[Serializable]
/// <summary>
/// u7aefu6cc1u7ed3u6784u4efbu52a1u66f4u65b0u5224u5b9a
/// </summary>
public class HB_JsonData
{
    /// <summary>
    /// u73a9u5bb6u7684Id
    /// </summary>
    public int userID;
    /// <summary>
    /// u8fdbu884cu7ea2u5305u96e8
    /// </summary>
    public bool isOpenRedPacket;
    /// <summary>
    /// u5173u95edu9875u9762u7684u6b21u6570
    /// </summary>
    public int closePageCount;
    /// <summary>
    /// u66f4u65b0u7684u795eu89d2u89e3u9501u7b49u7ea7
    /// </summary>
    public int getGodLv;

    /// <summary>
    /// u4e0au6b21u89e6u53d1u7ea2u5305u7684u65f6u95f4
    /// </summary>
    public string redPacketRainTime = string.Empty;

    /// <summary>
    /// u5f53u524du5e74u4efd
    /// </summary>
    public int year;
    /// <summary>
    /// u5f53u524du6708u4efd
    /// </summary>
    public int month;
    /// <summary>
    /// u5f53u524du65e5u671f
    /// </summary>
    public int day;



    /// <summary>
    /// u4e0au4e00u6b21u7684u5e74u4efd
    /// </summary>
    public int divyear;
    /// <summary>
    /// u4e0au4e00u6b21u7684u6708u4efd
    /// </summary>
    public int divmonth;
    /// <summary>
    /// u4e0au4e00u6b21u7684u65e5u671f
    /// </summary>
    public int divday;

    /// <summary>
    /// u5386u53f2u7edbu6536
    /// </summary>
    public double HistoricalReturn = 30347.12f;
    /// <summary>
    /// u6628u65e5u6536u76ca
    /// </summary>
    public double yesterdayIncome;
    /// <summary>
    /// u6628u65e5u5206u7ea2
    /// </summary>
    public double yesterdayDividends;
    /// <summary>
    /// u4eca u65e5u5206u7ea2
    /// </summary>
    public double todayDividends;
    /// <summary>
    /// u795eu89d2u67b6u6570
    /// </summary>
    public int allCount;
    /// <summary>
    /// u4eca u65e5u5df2u51fau5e93
    /// </summary>
    public int todayOutPut;
    /// <summary>
    /// u4eca u65e5u5f85u51fau5e93
    /// </summary>
    public int todayToBeOutput;
    /// <summary>
    /// u53efu89c6u5316u795eu89d2u7c7bu522bu80a9u90e8u7684u89e3u9501u6570
    /// </summary>
    public int godSpeciesCount;


    /// <summary>
    /// u4e0au6b21u5237u65b0u5c0fu65f6
    /// </summary>
    public int LastRefreshHour = -1;
    /// <summary>
    /// u4e0au6b21u5237u65b0u65e5u671f
    /// </summary>
    public int LastRefreshDay = -1;


    /// <summary>
    /// u62bdu5956u6b21u6570
    /// </summary>
    public int lotteryChance;
    /// <summary>
    /// u7ea2u5305u603bu989d
    /// </summary>
    public double TotleRedMoney;
    /// <summary>
    /// u7d2fu8ba1u63d0u73b0u91d1u989d
    /// </summary>
    public double AccumulativeRedMoney;

    /// <summary>
    /// u4e0au4e00u6b21u7b7eu5230u65e5u671f
    /// </summary>
    public int LastSignDay;

    /// <summary>
    /// u4e0au4e00u6b21u7b7eu5230u6708u4efd
    /// </summary>
    public int LastSignMonth;

    /// <summary>
    /// u4e0au4e00u6b21u7b7eu5230u5e74u4efd
    /// </summary>
    public int LastSignYear;


    /// <summary>
    /// u91cdu7f6e u63d0u73b0u521au5f00u59cbu53ea u6c38u4e45u51fau73b0u4e00u6b211u5143
    /// </summary>
    public bool isTakeWithdraw = false;
    /// <summary>
    /// u7b2cu4e00u6b21u83b7u5f97u795eu540d u6bcfu5929u4e00u6b21
    /// </summary>
    public bool isGetGod = false;
    /// <summary>
    /// u5b9eu9645IndexID
    /// </summary>
    public int godIndex = 0;
    /// <summary>
    /// u4e34u65f6IndexID
    /// </summary>
    public int temporaryGodIndex = 0;
    /// <summary>
    /// u795eu540du6570u91cf
    /// </summary>
    public int godCount = 0;
    /// <summary>
    /// u7d2fu8ba1u6253u5f00u7ea2u5305u6b21u6570
    /// </summary>
    public int openHBCount = 0;

    /// <summary>
    /// u7b2cu4e8cu5929u4f1a u5c31u51fau73b0u987eu516cu548cu987eu5ac2
    /// </summary>
    public int NeedSignIndex = 1;
    /// <summary>
    /// u7b7eu5230u6b21u6570
    /// </summary>
    public int signCount = 0;
    /// <summary>
    /// u4e0au6b21u7b7eu5230u65e5u671f
    /// </summary>
    public int signDate = 0;

    /// <summary>
    /// u5f53u524du7684u65e5u671fu56fdu5f53u7ea2u5305u6b21u6570
    /// </summary>
    public int dayOpenHBCount = 0;
    /// <summary>
    /// u5f53u5929u5728u7ebf u4ee5u5206u949fu4e3au5355u4f4d
    /// </summary>
    public int dayOnlineTime = 0;
    /// <summary>
    /// u5f53u5929u5904u7406u5173u5361u7684u6b21u6570
    /// </summary>
    public int dayPassLvCount = 0;
    /// <summary>
    /// u5f53u5929u53d1u5c04 u5c0fu7403u7684u6b21u6570
    /// </summary>
    public int dayBallCount = 0;
    /// <summary>
    /// u5f53u5929u62bdu5956u6b21u6570
    /// </summary>
    public int dayLotteryCount = 20;

    /// <summary>
    /// u5f53u5929u5f00u7bb1u5b50
    /// </summary>
    public int dayBoxCount = 20;

    /// <summary>
    /// u7b2cu4e00u6b21u8fdbu5165u6e38u620fu7684u65f6u95f4
    /// </summary>
    public int firstLoadDate;



    /// <summary>
    /// u65b0u7528u6237u52b5u52a9u91d1u6bcfu5929u662fu5426u51fau73b0
    /// </summary>
    public int loadDate;
    /// <summary>
    /// u65b0u7528u6237u52b5u52a9u91d1u89c2u770bu89c6u9891u8fc7u7684u6b21u6570
    /// </summary>
    public int vedioCount;
    /// <summary>
    /// u65b0u7528u6237u52b5u52a9u91d1u8fdbu6e38u620fu5929u6570
    /// </summary>
    public int loadDayCount;
    /// <summary>
    /// u7b2cu4e00u6b21u8fdbu5165 u7ecfu9a8cu63d0u73b0
    /// </summary>
    public bool isSignFirst = true;

    /// <summary>
    /// u662fu5426u662fu65b0u7528u6237 u4f18u5148u63d0u73b0u9152u94b1
    /// </summary>
    public bool isXinRen = true;

    /// <summary>
    /// u7b2cu4e00u6b21u8fdbu5165u6e38u620f
    /// </summary>
    public bool isFirstLoad = true;

    /// <summary>
    /// u590du8ba2u63d0u73b0u6b21u6570
    /// </summary>
    public int withdrawCount = 0;

    /// <summary>
    /// u5f53u65e5u5df2u5b8cu6210u4efbu52a1u6761u4ef6(0u672au5b8cu6210 u5176u4ed6u8fdb|u4f4d)
    /// </summary>
    public int[] tasks = new int[4];
    /// <summary>
    /// u662fu5426u5df2u6253u5f00u8fc73u5143u7ea2u5305
    /// </summary>
    public bool is3Withdraw = false;

    /// <summary>
    /// u662fu5426u5df2u6253u5f00u8fc7174u7ea2u5305
    /// </summary>
    public bool is5Withdraw = false;

    /// <summary>
    /// u4efbu52a15u5206u7684u5f53u524du9636u6bb5
    /// </summary>
    public int taskIndexBy5Dime = 0;
    /// <summary>
    /// u4efbu52a15u5143u7684u5f53u524du9636u6bb5
    /// </summary>
    public int taskIndexBy5Yuan = 0;

    /// <summary>
    /// u4efbu52a110u5143u7684u5f53u524du9636u6bb5
    /// </summary>
    public int taskIndexBy10Yuan = 0;

    /// <summary>
    /// u4efbu52a15u5206u7684u5f53u524du65e5u671f
    /// </summary>
    public int loadDayCountBy5Dime = 0;
    /// <summary>
    /// u4efbu52a15u5143u7684u5f53u524du65e5u671f
    /// </summary>
    public int loadDayCountBy5Yuan = 0;
    /// <summary>
    /// u4efbu52a110u5143u7684u5f53u524du65e5u671f
    /// </summary>
    public int loadDayCountBy10Yuan = 0;
    /// <summary>
    /// u4efbu52a15u5206u662fu5426u5faau73af
    /// </summary>
    public bool isLoopTaskBy5Dime = false;
    /// <summary>
    /// u4efbu52a15u5143u662fu5426u5faau73af
    /// </summary>
    public bool isLoopTaskBy5Yuan = false;
    /// <summary>
    /// u4efbu52a110u5143u662fu5426u5faau73af
    /// </summary>
    public bool isLoopTaskBy10Yuan = false;

    /// <summary>
    /// u8bb0u5f955u5206u7684u65e5u671fu6570u7ec4
    /// </summary>
    public List<int> taskDateBy5Dime = new List<int> { 0, 0, 0, 0, 0 };
    /// <summary>
    /// u8bb0u5f955u5143u7684u65e5u671fu6570u7ec4
    /// </summary>
    public List<int> taskDateBy5Yuan = new List<int> { 0, 0, 0, 0, 0 };
    /// <summary>
    /// u8bb0u5f9510u5143u7684u65e5u671fu6570u7ec4
    /// </summary>
    public List<int> taskDateBy10Yuan = new List<int> { 0, 0, 0, 0, 0 };
}
