// The start: does Unity's part and no more. Registers the scene layouts, starts the
// version-switch stand-in on 127.0.0.1 and points the setting at it, loads "Launch", runs about
// 30 frames a second, prints Debug.Log lines, and reads typed commands as a player's input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using VersionServer;

namespace Host
{
    public static class Program
    {
        public const float FrameTime = 1f / 30f;

        public static int Main(string[] args)
        {
            // The switch value the stand-in server answers: first argument, default "1".
            using var server = new VersionSwitchServer(args.Length > 0 ? args[0] : "1");
            Environment.SetEnvironmentVariable("VERSION_SWITCH_URL", server.Url);
            EngineHost.EchoLog = true;
            Commands.RealTime = true;
            // "ads" as the second argument is the build with ads (GameMgr.isHaveAds, false in the code).
            GameMgr.isHaveAds = args.Length > 1 && args[1] == "ads";
            Scenes.Layouts.RegisterAll();
            SceneManager.LoadScene("Launch");

            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) input.Add(line);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (!EngineHost.QuitRequested)
            {
                if (input.TryTake(out var line, (int)(FrameTime * 1000)))
                {
                    if (!Commands.Run(line.Trim())) break;
                }
                else if (input.IsCompleted) break;
                EngineHost.Step(FrameTime);
            }
            Console.WriteLine("quit");
            return 0;
        }
    }
}
