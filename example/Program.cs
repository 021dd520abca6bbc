// The start: does the host's part that Unity would do. It lays out the levels, loads "Title" and plays
// one frame for each typed line until the game quits or the input ends.
using System;
using UnityEngine;

public static class Program {
    public static void Main() {
        Levels.Register();
        Host.LoadLevel("Title");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + line);
            Play(line);
        }
    }

    // A button as the scripts name it, "key z", "mouse X Y", "wait N", or an empty line for one empty frame.
    public static void Play(string line) {
        string[] words = line.Split(' ');
        if (words[0] == "wait") {
            for (int i = 0; i < int.Parse(words[1]) && !Host.quit; i++) {
                Host.Frame(Input.mousePosition);
            }
        } else if (words[0] == "mouse") {
            Host.Frame(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
        } else if (words[0] == "key") {
            Host.Frame(Input.mousePosition, words[1]);
        } else {
            Host.Frame(Input.mousePosition, line == "" ? new string[0] : new[] { line });
        }
    }
}
