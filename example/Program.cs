// The console host: it does Unity's part for this game (Game.cs builds each scene), then reads the
// player's actions from standard input until it ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        Player.Run(Console.In);
    }
}
