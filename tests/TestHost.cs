using System;
using System.IO;
using LitJson;
using proParkingTycoon;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh player: an empty save folder, a reset engine, new singletons, and the
/// console (Debug lines and toasts) captured.
/// </summary>
public abstract class TestHost : IDisposable
{
    protected readonly string SavePath = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter m_log = new StringWriter();
    readonly TextWriter m_console = Console.Out;

    protected TestHost()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SavePath);
        Restart();
        Console.SetOut(m_log);
    }

    protected string Log => m_log.ToString();

    protected static int Today => welvabex.GameSign.getCurrentDate();

    protected static int DaysAgo(int days) => int.Parse(DateTime.Now.AddDays(-days).ToString("yyyyMMdd"));

    /// <summary>The player starts again on the same save.</summary>
    protected static void Restart()
    {
        EngineHost.Reset();
        DataManager.Release();
        HB_DataManager.Release();
        UIManager.Release();
        BinDataReader.Release();
    }

    /// <summary>A save as an earlier run left it, written before the player starts.</summary>
    protected void Save(Action<GameData> game = null, Action<HB_JsonData> redPacket = null)
    {
        var gameData = new GameData();
        game?.Invoke(gameData);
        File.WriteAllText(Path.Combine(SavePath, "game_Data.json"), JsonMapper.ToJson(gameData));
        var hbData = new HB_JsonData { loadDate = Today, firstLoadDate = Today };
        redPacket?.Invoke(hbData);
        File.WriteAllText(Path.Combine(SavePath, "hb_Data.json"), JsonMapper.ToJson(hbData));
    }

    /// <summary>The main scene as the example builds it, run for some seconds of frames.</summary>
    protected static void StartGame(float seconds = 0.5f)
    {
        Example.Game.BuildScene();
        Wait(seconds);
    }

    protected static void Wait(float seconds) => Example.Game.Frames((int)Math.Round(seconds / Example.Game.FrameTime), false);

    protected static void Click(string path) => Example.Game.Run("click " + path, Console.Out, false);

    public void Dispose()
    {
        Console.SetOut(m_console);
        Restart();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
    }
}
