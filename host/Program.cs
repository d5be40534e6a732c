using System;
using UnityEngine;

/// <summary>
/// Boots the game as the device would, then reads one command a line from standard input (see the
/// README). Options: --screen WIDTHxHEIGHT, --config URL (the remote config address), --vip (turns
/// on GameManager.VipLevelEnable).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int width = 750, height = 1334;
        string config = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--screen")
            {
                string[] size = args[++i].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else if (args[i] == "--config")
            {
                config = args[++i];
            }
            else if (args[i] == "--vip")
            {
                GameManager.VipLevelEnable = true;
            }
        }
        GameHost.Boot(width, height, config);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                break;
            }
            try
            {
                Console.Write(GameHost.Execute(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        EngineLoop.Quit();
        return 0;
    }
}
