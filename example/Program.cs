// The start: builds the main scene as Unity would load it, then runs frames of 1/30 s and reads
// commands from standard input until it ends:
//   click <path>   the topmost active Button whose path ends so
//   key <KeyCode>  a key goes down in the next frame;  mouse <0|1|2>  a mouse button
//   wait <seconds> runs that many seconds of frames;   show  each open panel's active Texts
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using PathologicalGames;
using proParkingTycoon;
using UnityEngine;
using UnityEngine.UI;
using WeChatNetwork;

namespace Example
{
    public static class Game
    {
        public const float FrameTime = 1f / 30;

        /// <summary>The main scene: a camera, the ball pool and the managers' objects.</summary>
        public static void BuildScene()
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            PoolManager.Pools.Create("ObjPool").AddPrefab(Resources.Load<GameObject>("Prefabs/Ball_1"));
            new GameObject("MainManager").AddComponent<MainManager>();
            new GameObject("ToolsManager").AddComponent<ToolsManager>();
            new GameObject("GameCtrl").AddComponent<GameCtrl>();
            new GameObject("BSKPlayerCtrl").AddComponent<BSKPlayerCtrl>();
            new GameObject("NetMono").AddComponent<NetMono>();
        }

        /// <summary>Runs one command, then a frame; realTime paces the frames as a player does.</summary>
        public static void Run(string line, TextWriter output, bool realTime)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words.FirstOrDefault())
            {
                case null: return;
                case "click": Click(arg, output); break;
                case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(arg)); break;
                case "mouse": EngineHost.PressMouse(int.Parse(arg)); break;
                case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime), realTime); return;
                case "show": Show(output); return;
                default: output.WriteLine("unknown command: " + words[0]); return;
            }
            Frames(1, realTime);
        }

        public static void Frames(int count, bool realTime)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Frame(FrameTime);
                if (realTime) Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        static void Click(string path, TextWriter output)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().LastOrDefault(b => ("/" + PathOf(b.transform)).EndsWith("/" + path));
            if (button == null) output.WriteLine("no active button at " + path);
            else if (!EngineHost.Click(button)) output.WriteLine(PathOf(button.transform) + " is not interactable");
        }

        /// <summary>Each open panel (a child of a level root under Canvas), then its active Texts.</summary>
        static void Show(TextWriter output)
        {
            foreach (Transform panel in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent != null && t.parent.parent != null && t.parent.parent.name == "Canvas"))
            {
                output.WriteLine("[" + panel.name + "]");
                string prefix = PathOf(panel) + "/";
                foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => PathOf(t.transform).StartsWith(prefix)))
                    output.WriteLine("  " + PathOf(text.transform).Substring(prefix.Length) + ": " + text.text.Replace("\n", " "));
            }
        }

        public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static class Program
    {
        static void Main()
        {
            Game.BuildScene();
            Game.Frames(2, true);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                try { Game.Run(line, Console.Out, true); }
                catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("bad command: " + line); }
            }
        }
    }
}
