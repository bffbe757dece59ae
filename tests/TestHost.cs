using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

    /// <summary>The game server stand-in's address for the whole run (the game reads GAMES_API once).</summary>
    protected static readonly int ServerPort = FreePort();

    static TestHost() => Environment.SetEnvironmentVariable("GAMES_API", "http://127.0.0.1:" + ServerPort);

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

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
        var hbData = new HB_JsonData { loadDate = Today, firstLoadDate = Today, isXinRen = false };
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

    /// <summary>The active object whose path ends so, as the example's click finds it.</summary>
    protected static GameObject Find(string path) => UnityEngine.Object.FindObjectsOfType<Transform>()
        .LastOrDefault(t => ("/" + Example.Game.PathOf(t)).EndsWith("/" + path))?.gameObject;

    protected static T Panel<T>() where T : BasePanel => UIManager.Instance.GetPanel<T>();

    /// <summary>Angles compared the short way round, as eulerAngles wrap into [0, 360).</summary>
    protected static void NearAngle(float expected, float actual, float tolerance = 0.01f) =>
        Xunit.Assert.InRange(((actual - expected) % 360 + 540) % 360 - 180, -tolerance, tolerance);

    /// <summary>Frames until the condition holds (network replies come in real time).</summary>
    protected static void WaitFor(Func<bool> condition, float seconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            EngineHost.Frame(Example.Game.FrameTime);
            Thread.Sleep(5);
        }
    }

    public virtual void Dispose()
    {
        Console.SetOut(m_console);
        Restart();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        Directory.Delete(SavePath, true);
    }
}
