// The start: a console host for the game. It registers the scene builders, starts the game
// server stand-in, loads TitleScene and plays the phone from the commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Made on the first Start only and kept for later ones, so a restarted game reuses the same
    /// port and URL, and nicknames registered before a restart stay taken.
    /// </summary>
    static GameServer server;

    /// <summary>
    /// Runs one command per line of standard input until input ends, where ReadLine gives null, or
    /// until Engine.QuitRequested turns true.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Start()
    {
        Engine.Reset();
        // Cleared so that PlayGamesPlatform.Activate builds a fresh platform, with no scores and
        // no sign-in, after each restart.
        Social.Active = null;
        if (server == null) server = new GameServer();
        // The URL is set before any scene is registered or loaded.
        GameVar.server_url = server.Url;
        Scenes.Register();
        Engine.LoadScene("TitleScene");
        Engine.Step();
    }

    public static void Execute(string line)
    {
        // Splits into at most two parts: "press Menu refreshInfo" gives "press" and "Menu
        // refreshInfo", and a blank line gives no words and is ignored.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            // The invariant culture makes "0.5" parse the same under any system locale.
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "tap": Tap(rest); break;
            case "walk": Walk(rest); break;
            case "press": Press(rest); break;
            case "back": Engine.Key(KeyCode.Escape); Engine.Step(); break;
            case "type": PhoneActivity.Type(rest ?? ""); Engine.Step(); break;
            case "pause": Engine.Pause(true); Engine.Step(); break;
            case "resume": Engine.Pause(false); Engine.Step(); break;
            case "show": Show(); break;
            default: Engine.Output("[error] unknown command " + words[0]); break;
        }
    }

    /// <summary>The nearest active object named (or cloned from) or tagged NAME.</summary>
    static GameObject Nearest(string name)
    {
        var hero = GameObject.FindGameObjectWithTag("Player");
        // Distance is measured from the hero, else from the main camera when nothing is tagged
        // Player, else from the origin.
        Vector3 from = hero != null ? hero.transform.position : Camera.main != null ? Camera.main.transform.position : Vector3.zero;
        // Matches the exact name, the name with the "(Clone)" suffix that Unity gives instantiated
        // copies, or the tag, and the closest match wins.
        var found = Engine.ActiveObjects().Where(g => g.name == name || g.name == name + "(Clone)" || g.tag == name)
            .OrderBy(g => Vector3.Distance(g.transform.position, from)).FirstOrDefault();
        if (found == null) Engine.Output("[error] no active object " + name);
        return found;
    }

    static void Tap(string name)
    {
        var point = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        if (name != null)
        {
            var target = Nearest(name);
            if (target == null) return;
            point = Camera.main.WorldToScreenPoint(target.transform.position);
        }
        Engine.Touch(point);
        Engine.Step();
    }

    static void Walk(string name)
    {
        var hero = GameObject.FindGameObjectWithTag("Player");
        var target = name == null ? null : Nearest(name);
        // A missing target was already reported by Nearest or had no name, so only a missing hero
        // prints here.
        if (hero == null || target == null) { if (hero == null) Engine.Output("[error] no hero"); return; }
        var controller = hero.GetComponent<CharacterController>();
        for (int frame = 0; frame < 60 * 30 && !Engine.QuitRequested; frame++)
        {
            if (hero == null || !hero.activeInHierarchy || target == null || !target.activeInHierarchy) return;
            // Arrival: a collider within the controller's radius of the hero belongs to the target
            // or one of its children.
            if (Physics.OverlapSphere(hero.transform.position, controller.radius).Any(c => c.transform.IsChildOf(target.transform))) return;
            Vector3 way = target.transform.position - hero.transform.position;
            way.y = 0;
            if (way.magnitude < 0.05f) return;
            // Speed is 6 units per second, capped at the distance left: with FrameTime 0.02 a step
            // is 0.12 unless less remains. Any collision flag ends the walk after this frame.
            bool stopped = controller.Move(way.normalized * Math.Min(6f * Engine.FrameTime, way.magnitude)) != CollisionFlags.None;
            Engine.Step();
            if (stopped) return;
        }
    }

    static void Press(string args)
    {
        // The third part keeps its inner spaces: "Title Say hello there" gives "Title", "Say" and
        // "hello there".
        string[] words = (args ?? "").Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) { Engine.Output("[error] press NAME METHOD [TEXT]"); return; }
        var target = GameObject.Find(words[0]);
        if (target == null) { Engine.Output("[error] no active object " + words[0]); return; }
        if (words.Length > 2) target.SendMessage(words[1], words[2]);
        else target.SendMessage(words[1]);
        Engine.Step();
    }

    static void Show()
    {
        foreach (var g in Engine.ActiveObjects())
        {
            var mesh = g.GetComponent<TextMesh>();
            var mesh2d = g.GetComponent<tk2dTextMesh>();
            // TextMesh wins when an object has both kinds; newlines are escaped so each object
            // prints on one line.
            string text = mesh != null ? mesh.text : mesh2d != null ? mesh2d.text : null;
            if (!string.IsNullOrEmpty(text)) Engine.Output("[text] " + Engine.PathOf(g) + ": " + text.Replace("\n", "\\n"));
        }
        foreach (var line in Engine.GuiLines) Engine.Output(line);
    }
}
