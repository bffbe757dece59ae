/*
 * Holds shared runtime flags and the persistent GameData for the whole game. It loads that data
 * from a JSON file under the persistent data path when the singleton initialises, and writes it
 * back with SaveByJson.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// 记录当前没有掉落过的正方体的数量
    /// </summary>
    public int currentCount = 0;

    /// <summary>
    /// 玩家是否开始射击了。只有射击后，敌人才发射，并且敌人死了才会开始射击（CameraDOTween）
    /// </summary>
    public bool isEmeyShoot = false;

    /// <summary>
    /// 用于enemy发射源（用于CameraDotween判断）
    /// </summary>
    public bool isEmeyShooting = false;

    /// <summary>
    /// 游戏数据
    /// </summary>
    public GameData data;
    
    protected override void Init()
    {
        // The path must be set before ReadJsonData runs, because both reading and saving use it.
        defaultJsonPath = Application.persistentDataPath + "/game_Data.json";
        Debug.Log(defaultJsonPath);

        data = ReadJsonData();
    }

    protected override void UnInit()
    {

    }

    string defaultJsonPath;

    /// <summary>
    /// 将游戏配置保存到本地json文件中
    /// </summary>
    public void SaveByJson()
    {
        string saveJsonStr = JsonMapper.ToJson(data);
        StreamWriter sw = new StreamWriter(defaultJsonPath);
        sw.Write(saveJsonStr);
        sw.Close();
    }

    /// <summary>
    /// 读取游戏配置
    /// </summary>
    public GameData ReadJsonData()
    {
        if(File.Exists(defaultJsonPath))
        {
            StreamReader sr = new StreamReader(defaultJsonPath);
            string jsonStr = sr.ReadToEnd();
            sr.Close();

            return JsonMapper.ToObject<GameData>(jsonStr);
        }    
        else
        {
            // With no file yet, the defaults are written to disk first. The method then returns a
            // separate fresh GameData, which Init stores in data.
            data = new GameData();
            SaveByJson();
        }

        return new GameData();
    }   
}
