// Starts the game as Unity would: loads the office scene, then plays the typed commands, one a line.
using System;
using UnityEngine;

namespace Office
{
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("The office. Commands: " + Player.Commands + ".");
            Player.Start();
            Player player = new Player();
            string line;
            while ((line = Console.ReadLine()) != null && player.Run(line.Trim()))
            {
            }
            Engine.Print("Bye.");
        }
    }
}
