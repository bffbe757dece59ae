/*
 * Serializable save record that DataManager converts to and from JSON. It holds level progress,
 * settings, coins, the selected skin index for the player, car and bullet pack, and per-skin
 * unlock flags and unlock-time strings. The constructor builds the first-run state, with six
 * entries in every list and only the first skin of each kind unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
[System.Serializable]
public class GameData
{

    //持久化游戏
    /// <summary>
    /// 当前关卡等级
    /// </summary>
    public int currentLv=1;
    /// <summary>
    /// Has no initialiser, so a new record starts it at 0.
    /// </summary>
    public int currentSld;
    /// <summary>
    /// 是否震动
    /// </summary>
    public bool isShake=true;
    /// <summary>
    /// 是否是第一次进入游戏界面
    /// </summary>
    public bool isNewLv=true;
    /// <summary>
    /// 当前子弹的购买数量
    /// </summary>
    public int index=1;
    /// <summary>
    /// 游戏里的金币数
    /// </summary>
    public int coinsCount = 0;
    /// <summary>
    /// 角色皮肤3Dmodel的索引号
    /// </summary>
    public int playerID = 0;
    /// <summary>
    /// 小车Carskin的索引号
    /// </summary>
    public int carID = 0;
    /// <summary>
    /// 子弹包 packskin的索引号
    /// </summary>
    public int packID = 0;

    /// <summary>
    /// 小车皮肤的解锁情况
    /// </summary>
    public List<bool> CarSkinList;
    /// <summary>
    /// 角色皮肤的解锁情况
    /// </summary>
    public List<bool> PlayerSkinList;
    /// <summary>
    /// 子弹包皮肤的解锁情况
    /// </summary>
    public List<bool> PackSkinList;
    /// <summary>
    /// 载具皮肤的解锁时间
    /// </summary>
    public List<string> CarLimitTimeList;
    /// <summary>
    /// 子弹包皮肤的解锁时间
    /// </summary>
    public List<string> PackLimitTimeList;
    /// <summary>
    /// 角色皮肤的解锁时间
    /// </summary>
    public List<string> PlayerLimitTimeList;

    /// <summary>
    /// Repeats the field initialisers. The constructor runs after them, so its values are the ones
    /// a new record ends up with.
    /// </summary>
    public GameData()
    {
        currentLv = 1;
        isShake = true;
        isNewLv = true;
        index = 1;

        //小车、人物、子弹包 都有六个  只有第一个是解锁的
        List<bool> car = new List<bool>();
        // Index 0 starts unlocked and indexes 1 to 5 start locked, so an index of 6 or more lies
        // outside this list.
        car.Add(true);
        car.Add(false);
        car.Add(false);
        car.Add(false);
        car.Add(false);
        car.Add(false);
        this.CarSkinList = car;

        List<bool> player = new List<bool>();
        player.Add(true);
        player.Add(false);
        player.Add(false);
        player.Add(false);
        player.Add(false);
        player.Add(false);
        this.PlayerSkinList = player;

        // The bullet pack list has the same layout: six flags with only index 0 true.
        List<bool> bulletPack = new List<bool>();
        bulletPack.Add(true);
        bulletPack.Add(false);
        bulletPack.Add(false);
        bulletPack.Add(false);
        bulletPack.Add(false);
        bulletPack.Add(false);
        this.PackSkinList = bulletPack;

        // Six entries, the same count as each unlock list, and all start from the same timestamp
        // string.
        List<string> car_LimitTimeList = new List<string>();
        //初始的时候是2000/1/1 10:10:10  之后是拿到那个解锁的时间
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        car_LimitTimeList.Add("2000/1/1 10:10:10");
        this.CarLimitTimeList = car_LimitTimeList;

        List<string> pack_LimitTimeList = new List<string>();
        //初始的时候是2000/1/1 10:10:10  之后是拿到那个解锁的时间
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        pack_LimitTimeList.Add("2000/1/1 10:10:10");
        this.PackLimitTimeList = pack_LimitTimeList;

        // The player time list is built last. All three time lists hold plain strings, so any code
        // that reads them as times has to parse the text itself.
        List<string> player_LimitTimeList = new List<string>();
        //初始的时候是2000/1/1 10:10:10  之后是拿到那个解锁的时间
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        player_LimitTimeList.Add("2000/1/1 10:10:10");
        this.PlayerLimitTimeList = player_LimitTimeList;

    }
}
