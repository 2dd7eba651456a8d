// Starts the game at 寿司游戏入口, or at the scene named on the command line (with a dish name
// after it, as if that dish were being cooked), then plays the commands read from standard input.
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Engine.Reset(Application.persistentDataPath);
            Player.Start(args.Length > 0 ? args[0] : "寿司游戏入口", args.Length > 1 ? args[1] : null);
            Player.Run(System.Console.In);
        }
    }
}
