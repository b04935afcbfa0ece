// The start: loads Join, then reads lines of held keys ending with the seconds to run, e.g.
// "X RightArrow 2", and prints the loaded scene and its texts after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

Scenes.Start();
string line;
while (!World.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var keys = new List<KeyCode>();
    string bad = null;
    foreach (string word in words[..^1])
        if (Enum.TryParse(word, out KeyCode key) && !char.IsDigit(word[0])) keys.Add(key);
        else bad ??= word;
    if (!float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) bad ??= words[^1];
    if (bad != null)
    {
        Console.Error.WriteLine($"not a key: {bad}; line skipped");
        continue;
    }
    Scenes.Run(seconds, keys.ToArray());
    Console.WriteLine(Scenes.Describe());
}
