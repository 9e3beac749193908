// The host's part of the engine player: boots the game as Unity's boot scene does, runs frames and
// delivers the player's input lines (see README.md).
using System;
using System.Globalization;
using System.IO;
using ShopOL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Save data goes under the folder named by the first argument, or else "SaveData"
            // under the working directory, as an absolute path.
            Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "SaveData");
            // Managers attach themselves to this object through their Instance getters, so it must
            // exist before anything else runs.
            new GameObject("GameManager").AddComponent<GameManager>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                // Blank lines are skipped before the echo, so every echoed line is a command.
                Console.WriteLine("> " + line);
                switch (words[0])
                {
                    case "wait":
                        // "wait 2.5" runs 2.5 seconds; the invariant culture always takes a dot as
                        // the decimal point.
                        Engine.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "send":
                        int number;
                        // An optional fourth word is passed as an int when it parses: "send Shop
                        // Buy 3" passes 3, "Buy x" passes "x", and no fourth word passes null.
                        object arg = words.Length < 4 ? null : int.TryParse(words[3], out number) ? (object)number : words[3];
                        Find(words[1])?.SendMessage(words[2], arg);
                        // send, click, pause and resume each run one second, so the game reacts
                        // before the next line.
                        Engine.RunFor(1);
                        break;
                    case "click":
                        GameObject target = Find(words[1]);
                        if (target != null)
                        {
                            // Only handlers on the object itself receive the click, each with a
                            // fresh event.
                            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData());
                        }
                        Engine.RunFor(1);
                        break;
                    case "pause":
                    case "resume":
                        Engine.SendApplicationPause(words[0] == "pause");
                        Engine.RunFor(1);
                        break;
                    case "screen":
                        foreach (GameObject root in Engine.Roots) Print(root, "");
                        break;
                    default:
                        Console.WriteLine("unknown input: " + line);
                        break;
                }
            }
        }

        /// <summary>
        /// GameObject.Find only sees active objects; a miss is printed, and the caller treats null
        /// as doing nothing.
        /// </summary>
        private static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) Console.WriteLine("no active object " + name);
            return go;
        }

        // The active objects as a tree, with each Text's text and each Image's sprite.
        private static void Print(GameObject go, string indent)
        {
            // An inactive object hides its whole subtree.
            if (!go.activeInHierarchy) return;
            string line = indent + go.name;
            Text text = go.GetComponent<Text>();
            if (text != null) line += " [Text \"" + text.text + "\"]";
            Image image = go.GetComponent<Image>();
            // "hidden" marks an Image component that is disabled on an active object.
            if (image != null) line += " [Image " + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : ", hidden") + "]";
            Console.WriteLine(line);
            for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
