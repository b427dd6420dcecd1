// The start: loads the loading scene, which loads the main one, then reads commands from standard
// input, one a line, and after each prints the open screen, the run's numbers, the labels on
// screen and what the stand-ins logged.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static int s_Logged;

    public static void Main()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loading);
        Engine.Run(0.5f);
        Console.WriteLine(Report());

        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            float number = 0;
            bool hasNumber = words.Length > 1 && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            if (words[0] == "wait" && hasNumber) Engine.Run(number);
            else if (words[0] == "click" && words.Length == 2)
            {
                if (!Engine.Click(words[1])) Console.WriteLine("nothing named " + words[1] + " to click");
            }
            else if (words[0] == "drag" && words.Length == 3 && hasNumber)
            {
                if (!Engine.Drag(words[1], number)) Console.WriteLine("nothing named " + words[1] + " to drag");
            }
            else if (words[0] == "back") Engine.Back();
            else if (words[0] == "quit") Engine.Quit();
            else
            {
                Console.WriteLine("commands: wait SECONDS | click NAME | drag NAME DX | back | quit");
                continue;
            }
            Console.WriteLine(Report());
        }
        if (Engine.HasQuit) Console.WriteLine("quit");
    }

    /// <summary>The open screen, score, best, gems, the player's position, the labels and the log.</summary>
    public static string Report()
    {
        var screens = UnityEngine.Object.FindObjectOfType<GStateManager>().GetComponentsInChildren<GState>().Select(s => s.name);
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        var texts = Engine.Find(Scenes.Main).GetComponentsInChildren<Text>().Select(t => t.text).Concat(GUI.labels).Where(t => t != "");
        var log = Engine.Log.Skip(s_Logged).ToArray();
        s_Logged = Engine.Log.Count;
        return string.Format("screen: {0}\nscore {1}, best {2}, gems {3}, player at {4}\nlabels: {5}\n{6}",
            string.Join(" + ", screens), PlayerManager.instance.score, PlayerManager.instance.best, PlayerManager.instance.gem,
            player == null ? "-" : player.transform.position.ToString(), string.Join(" | ", texts),
            string.Join("", log.Select(l => "  log: " + l + "\n")));
    }
}
