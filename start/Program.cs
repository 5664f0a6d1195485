/*
 * The start program: does the engine's part (scenes, frames) and reads the player's typed commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GameStart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Stops one short of the end so args[i + 1] always exists; a flag given last with no
            // value is ignored, and a screen size that is not a number makes int.Parse throw.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--level") TimeManagerEngine.LevelDataManager.LevelFile = Path.GetFullPath(args[i + 1]);
                if (args[i] == "-screen-width") Screen.width = int.Parse(args[i + 1]);
                if (args[i] == "-screen-height") Screen.height = int.Parse(args[i + 1]);
            }
            // Only Debug.Log goes through Output, so without --log it is dropped; Debug.LogError
            // still writes to standard error.
            Debug.Output = args.Contains("--log") ? Console.Out : TextWriter.Null;
            Scenes.Register();
            Engine.LoadScene("MainMenu");
            Engine.Run(1f);
            var console = new Commands(Console.Out);
            Console.WriteLine("Scene " + Engine.SceneName + ". Commands: show, click <object>, call <object> <method> [args], wait <seconds>, load <scene>, quit.");
            string line;
            // Ends on Application.Quit, on end of input, or when Execute returns false.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!console.Execute(line)) break;
            }
            return 0;
        }
    }
}
