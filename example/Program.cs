// The start: loads the loading scene, which loads the main one, then reads commands from standard
// input, one a line, and after each prints the open screen, the run's numbers, the buttons and
// labels on screen, the path ahead, the spawned objects and what the stand-ins logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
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

    /// <summary>The open screen, score, best, gems, the running skin and its position, the buttons,
    /// the labels, the path ahead, the spawned objects and the log.</summary>
    public static string Report()
    {
        var main = Engine.Find(Scenes.Main);
        var screens = UnityEngine.Object.FindObjectOfType<GStateManager>().GetComponentsInChildren<GState>().Select(s => s.name);
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        var autoMap = UnityEngine.Object.FindObjectOfType<AutoMap>();
        var buttons = main.GetComponentsInChildren<Transform>().Where(t => t.GetComponent<Button>() || t.GetComponent<GButton>())
            .Select(t => t.name + ((t.GetComponent<Button>() ? t.GetComponent<Button>().interactable : t.GetComponent<GButton>().interactable) ? "" : " (not interactable)"));
        var texts = main.GetComponentsInChildren<Text>().Select(t => t.text).Concat(GUI.labels).Where(t => t != "");
        var log = Engine.Log.Skip(s_Logged).ToArray();
        s_Logged = Engine.Log.Count;
        return string.Format("screen: {0}\nscore {1}, best {2}, gems {3}, player {4}\nbuttons: {5}\nlabels: {6}\n{7}objects: {8}\n{9}",
            string.Join(" + ", screens), PlayerManager.instance.score, PlayerManager.instance.best, PlayerManager.instance.gem,
            player == null ? "-" : player.name + " at " + player.transform.position, string.Join(" | ", buttons), string.Join(" | ", texts),
            player == null ? "" : Path(player, autoMap) + "\n", Objects(autoMap), string.Join("", log.Select(l => "  log: " + l + "\n")));
    }

    /// <summary>From the tile nearest the player, each next tile as it stands on screen: a step forward
    /// (F) or right (R), or a jump with its gap and drop, and a gem over it. Tiles still flying in
    /// end the path.</summary>
    static string Path(Player player, AutoMap autoMap)
    {
        var tiles = autoMap.maps.SelectMany(m => Engine.FindAll(m.groundCube.name)).Select(t => t.transform.position).ToList();
        var gems = Engine.FindAll(autoMap.gem.name).Select(g => g.transform.position).ToList();
        Func<Vector3, Vector3, float> flat = (a, b) => new Vector3(a.x - b.x, 0, a.z - b.z).magnitude;
        var here = tiles.OrderBy(t => flat(t, player.transform.position)).First();
        var direction = (Vector3)typeof(Player).GetField("direction", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
        var steps = new Dictionary<Vector3, string>
        {
            { new Vector3(0, 0, 2), "F" }, { new Vector3(2, 0, 0), "R" },
            { new Vector3(0, -1.5f, 7), "jumpF(+7, -1.5)" }, { new Vector3(7, -1.5f, 0), "jumpR(+7, -1.5)" },
        };
        var path = new List<string>();
        for (var tile = here; ;)
        {
            var next = steps.SelectMany(k => tiles.Where(t => (t - tile - k.Key).magnitude < 0.05f).Select(t => new { t, k.Value })).FirstOrDefault();
            if (next == null) break;
            tile = next.t;
            path.Add(next.Value + (gems.Any(g => flat(g, tile) < 0.5f) ? "*gem" : ""));
        }
        var offset = player.transform.position - here;
        offset.x *= direction.x; offset.z *= direction.z;
        return string.Format(CultureInfo.InvariantCulture, "path: heading {0}, {1:0.00} {2} the centre: {3}", direction == Vector3.right ? "right" : "forward",
            Mathf.Abs(offset.x + offset.z), offset.x + offset.z < 0 ? "before" : "past", string.Join(" ", path));
    }

    /// <summary>The spawned objects in the world (not tiles or characters) by name and count.</summary>
    static string Objects(AutoMap autoMap)
    {
        var tiles = autoMap.maps.Select(m => m.groundCube.name);
        var counts = Engine.Find("Assets", true).transform.Cast<Transform>()
            .Where(t => !t.GetComponent<Player>() && !tiles.Contains(t.name))
            .Select(t => new { t.name, count = Engine.FindAll(t.name).Length }).Where(c => c.count > 0);
        return counts.Any() ? string.Join(", ", counts.Select(c => c.name + " x" + c.count)) : "-";
    }
}
