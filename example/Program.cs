// The start, doing Unity's part: loads Menu, then reads input lines (a stand-in for the mouse and the UI) and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
    if (words[0] == "wait")
        Host.Run(numbers[0]);
    else if (words[0] == "click")
        Host.Click(numbers[0], numbers[1]);
    else
        Host.Send(words[0], numbers.Cast<object>().ToArray());
}
