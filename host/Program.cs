// The start of the game here: the host does the engine's part. It sets where PlayerPrefs are kept, builds the boot
// scene (or the one --scene names), gives the engine each scene the game loads by name, and runs the frame loop with
// commands typed on standard input (see Session). Debug.Log lines, exceptions and each panel opened or closed are
// printed.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".action-game");
            string scene = Scenes.Boot;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
                else if (args[i] == "--scene")
                {
                    scene = args[i + 1];
                }
            }
            if (!Scenes.Table.ContainsKey(scene))
            {
                Console.WriteLine("no scene " + scene + " (" + string.Join(", ", Scenes.Table.Keys) + ")");
                return 1;
            }
            Engine.PersistentDataPath = data;
            Engine.LogHandler = (type, message) => Console.WriteLine(type.ToString().ToLowerInvariant() + ": " + message);
            Scenes.Loaded = name => Console.WriteLine("scene loaded: " + name);
            Session session = new Session(Console.Out);
            Scenes.Start(scene);
            session.Run(Session.SettleFrames * 3);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!session.Execute(line))
                {
                    break;
                }
            }
            if (!Engine.QuitRequested)
            {
                Application.Quit();
            }
            return 0;
        }
    }
}
