using System.IO;
using System.Linq;
using Office;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's managers are static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENNOVEX.Tests
{
    /// <summary>
    /// The office scene, loaded as example/Office loads it and played with the same typed commands.
    /// </summary>
    public class Game
    {
        public static readonly string[] ToStage0 = { "wait 3.5" };
        public static readonly string[] ToStage1 = ToStage0.Concat(new[] { "click Printer", "wait 1.5", "click Printer", "wait 1.5", "click Printer", "wait 2.5" }).ToArray();
        public static readonly string[] ToStage2 = ToStage1.Concat(new[] { "click Phone", "press 3", "press 3", "press 9", "press 2", "press Call", "press Next", "press Next", "wait 3" }).ToArray();
        public static readonly string[] ToBossAnswered = ToStage2.Concat(new[] { "drag CoffeeCup Printer", "wait 5.5", "click Phone", "press Next" }).ToArray();
        public static readonly string[] ToStage3 = ToBossAnswered.Concat(new[] { "click Drawer", "drag USBKey Tower", "click Screen", "wait 1", "press USBFolderIcon", "press BossExecutable", "wait 3.5" }).ToArray();
        public static readonly string[] ToBigObjects = ToStage3.Concat(new[] { "drag PencilBox Printer", "wait 1", "drag ThrowableTrashcan Printer", "wait 1", "drag ThrowableLamp Printer", "wait 9" }).ToArray();
        public static readonly string[] ToEnd = ToBigObjects.Concat(new[] { "drag Chair Printer", "wait 1", "drag ThrowableScreen Printer", "wait 1", "drag Extinguisher Printer", "wait 16" }).ToArray();

        private readonly StringWriter output = new StringWriter();
        private int read;
        public readonly Player Player = new Player();

        public Game(params string[] commands)
        {
            Engine.Out = output;
            Player.Start();
            Play(commands);
        }

        /// <summary>What was printed since the last call: by the commands, and by what the test called before them.</summary>
        public string Play(params string[] commands)
        {
            foreach (string command in commands) Player.Run(command);
            string printed = output.ToString().Substring(read);
            read += printed.Length;
            return printed;
        }

        public string Look() { return Play("look"); }

        /// <summary>Whether the screen shows that object, with its sprite and outline after it.</summary>
        public bool Shows(string name)
        {
            return Look().Split('\n').Select(line => line.Trim()).Any(line => line == name || line.StartsWith(name + " ") || line.StartsWith(name + ":"));
        }

        public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    }
}
