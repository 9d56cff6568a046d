// The player's side of Unity: typed commands become mouse, key and button input, and time goes by
// in frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Office
{
    public class Player
    {
        public const float Frame = 1f / 30f;
        public const string Commands = "click X, drag X Y, hover X, press BUTTON, key Escape, wait SECONDS, look, quit";

        private GameObject hovered;

        /// <summary>Loads the office scene and runs its first frame.</summary>
        public static void Start()
        {
            OfficeScene.Register();
            Time.timeScale = 1f;
            Engine.quitting = false;
            SceneManager.LoadScene(0);
            Engine.Step(Frame);
        }

        /// <summary>Plays one command line; false once the game has quit.</summary>
        public bool Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string target = words.Length > 1 ? words[1] : null;
            GameObject go = target == null ? null : GameObject.Find(target);

            if (command == "quit")
            {
                return false;
            }
            if (command == "look")
            {
                Engine.Look();
            }
            else if (command == "wait" && float.TryParse(target, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                for (float t = 0f; t < seconds && !Engine.quitting; t += Frame) Engine.Step(Frame);
            }
            else if (command == "key" && Enum.TryParse(target, out KeyCode key))
            {
                Input.PressKey(key);
                Engine.Step(Frame);
            }
            else if ((command == "click" || command == "hover" || command == "drag" || command == "press") && go == null)
            {
                Engine.Print(target == null ? $"{command} what?" : $"There is no {target} here.");
            }
            else if (command == "click")
            {
                Engine.Mouse(go, "OnMouseDown");
                Engine.Mouse(go, "OnMouseUp");
                Engine.Step(Frame);
            }
            else if (command == "hover")
            {
                if (hovered != null) Engine.Mouse(hovered, "OnMouseExit");
                hovered = go;
                Engine.Mouse(go, "OnMouseEnter");
                Engine.Step(Frame);
            }
            else if (command == "drag")
            {
                Drag(go, words.Length > 2 ? GameObject.Find(words[2]) : null);
            }
            else if (command == "press" && go.GetComponent<Button>() is Button button)
            {
                button.Press();
                Engine.Step(Frame);
            }
            else if (command == "press")
            {
                Engine.Print($"{target} is not a button.");
            }
            else if (command != "")
            {
                Engine.Print($"Unknown command: {line}. Commands: {Commands}.");
            }
            return !Engine.quitting;
        }

        // Picks the object up, carries it over the target (or over an empty spot) and lets it go.
        private void Drag(GameObject dragged, GameObject target)
        {
            Engine.Mouse(dragged, "OnMouseDown");
            Input.mousePosition = target != null ? target.transform.position : new Vector3(0f, -10f);
            Engine.Step(Frame);
            if (target != null) Engine.Trigger(dragged, target, "OnTriggerEnter2D");
            Engine.Step(Frame);
            Engine.Mouse(dragged, "OnMouseUp");
            Engine.Step(Frame);
        }
    }
}
