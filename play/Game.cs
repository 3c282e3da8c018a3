/*
 * Runs the game scripts from the command line and standard input, without an editor. The
 * constructor resets the engine, the input and every globals field. It then applies the arguments
 * and builds the ships, stars, sound player and the laser and score objects the scripts are given.
 * Main passes each input line to Step, which sets what is held, runs one engine frame and returns
 * Report's lines. Report compares the scene and a few globals with what it said last time, so each
 * change is told once, and Summary ends the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using OuyaSDK;
using UnityEngine;

/// <summary>
/// The start: builds the scene that the editor would hold, as when a round begins, then runs one
/// frame for each line of input and tells what happened in it.
/// </summary>
public class Game
{
    /// <summary>
    /// Read once, when Game is first used, so defaults keeps the values globals had then, and each
    /// new Game puts them back.
    /// </summary>
    static readonly FieldInfo[] settings = typeof(globals).GetFields(BindingFlags.Public | BindingFlags.Static);
    static readonly object[] defaults = settings.Select(f => f.GetValue(null)).ToArray();

    readonly Dictionary<GameObject, string> names = new Dictionary<GameObject, string>();
    readonly Dictionary<string, string> watched = new Dictionary<string, string>();
    readonly AudioSource speaker;
    int frame;

    /// <summary>Arguments NAME=VALUE set that globals field; enemy=X,Y places an enemy.</summary>
    public Game(params string[] args)
    {
        Engine.Reset();
        // Empty input also empties the pressed sets from an earlier game. Without it, a key held
        // at the end of that game would not count as pressed in frame 1.
        Hold(new string[0]);
        for (int i = 0; i < settings.Length; i++)
        {
            // Arrays are restored as copies because the scripts write into their slots. Restoring
            // the saved array itself would carry one game's writes into the next game's defaults.
            settings[i].SetValue(null, defaults[i] is float[] slots ? slots.Clone() : defaults[i]);
        }
        audioManager.playSound = "";
        globals.gameMode = "game";
        globals.canMove = 1;
        // Heights outside the playfield, for slots with no enemy.
        Array.Fill(globals.enemyPosns, 10f);
        int enemies = 0;
        foreach (string arg in args)
        {
            try
            {
                // Split at the first '=' only. An argument with no '=' gives a one-item array, and
                // reading pair[1] then throws IndexOutOfRangeException.
                Set(arg.Split('=', 2), ref enemies);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is IndexOutOfRangeException)
            {
                // Parse and index failures become ArgumentException, which Main reports with exit
                // code 2. Unknown names already throw ArgumentException in Set and pass through
                // unchanged.
                throw new ArgumentException("bad argument: " + arg);
            }
        }

        var red = new Material { name = "red", color = Color.red };
        var cyan = new Material { name = "cyan", color = Color.cyan };
        var darkred = new Material { name = "darkred", color = new Color(0.5f, 0, 0) };
        var darkcyan = new Material { name = "darkcyan", color = new Color(0, 0.5f, 0.5f) };

        // showScore and laser are never passed to Add, so they stay out of Engine.scene and get no
        // frames or collisions. The scripts only hold them as fields.
        var showScore = new GameObject("showScore");
        showScore.transform.localScale = new Vector3(0.5f, 0.25f, 1);
        showScore.AddComponent<Renderer>().material = new Material { name = "score", color = Color.white };
        var popup = showScore.AddComponent<showScoreScript>();
        popup.plus50 = new Texture { name = "plus50" };
        popup.plus250 = new Texture { name = "plus250" };
        popup.minus75 = new Texture { name = "minus75" };

        var laser = new GameObject("laser");
        laser.transform.localScale = new Vector3(0.2f, 0.05f, 0.05f);
        laser.AddComponent<Renderer>().material = new Material { name = "laser", color = Color.white };
        laser.AddComponent<Collider>();
        laser.AddComponent<laserScript>().showScore = showScore;

        void Ship<T>(string name) where T : MonoBehaviour, new()
        {
            var ship = Add(name, 0.3f);
            ship.AddComponent<Renderer>();
            ship.AddComponent<Collider>();
            // dynamic lets this one helper set the same-named fields on each of the four script
            // types.
            dynamic script = ship.AddComponent<T>();
            (script.red, script.cyan, script.darkred, script.darkcyan) = (red, cyan, darkred, darkcyan);
            (script.laser, script.showScore) = (laser, showScore);
        }
        Ship<p1script>("p1");
        Ship<p2Script>("p2");
        if (globals.totalPlayers > 0)
        {
            Ship<p3script>("p3");
        }
        if (globals.totalPlayers > 1)
        {
            Ship<p4script>("p4");
        }

        // One material is shared by all eight stars. Renderer.material gives a renderer its own
        // copy on first read, so a change made through it stays on that star.
        var starlight = new Material { name = "star", color = Color.white };
        for (int i = 0; i < 8; i++)
        {
            var star = Add("star", 1);
            star.AddComponent<Renderer>().material = starlight;
            star.AddComponent<starScript>();
        }

        var sounds = Add("audioManager", 1);
        speaker = sounds.AddComponent<AudioSource>();
        var player = sounds.AddComponent<audioManager>();
        player.laser = new AudioClip { name = "laser" };
        player.hit = new AudioClip { name = "hit" };
        player.explosion = new AudioClip { name = "explosion" };
        // The scene is told in frame 1, after each script's Start.
        Engine.scene.ForEach(o => names[o] = null);
    }

    /// <summary>
    /// enemy=X,Y puts Y into the next enemyPosns slot and places a 0.3 box with a collider, but no
    /// script, at (X, Y). A ninth enemy or a missing Y overruns an array and becomes "bad
    /// argument". Any other name must match a globals field exactly and is converted to that
    /// field's type: totalPlayers=2 gives int 2, and laserSpeed=2.5 gives 2.5f.
    /// </summary>
    static void Set(string[] pair, ref int enemies)
    {
        if (pair[0] == "enemy")
        {
            float[] place = pair[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            globals.enemyPosns[enemies++] = place[1];
            var enemy = Add("enemy", 0.3f);
            enemy.AddComponent<Collider>();
            enemy.transform.position = new Vector3(place[0], place[1], 0);
            return;
        }
        var field = settings.FirstOrDefault(f => f.Name == pair[0])
            ?? throw new ArgumentException("unknown argument: " + string.Join("=", pair));
        // An array field cannot be set this way, because ChangeType throws InvalidCastException
        // for a string converted to float[].
        field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
    }

    static GameObject Add(string name, float size)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.localScale = new Vector3(size, size, size);
        Engine.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Runs one frame with what the line names as held: keys by KeyCode name, padN:B for button B
    /// on controller N, padN:axis=V for its stick. "wipe NAME" starts the transition to NAME.
    /// </summary>
    public List<string> Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The transition is added before the frame runs, so its Start and first Update happen in
        // this frame. The wipe line holds nothing, which releases any key held the frame before.
        if (words.Length == 2 && words[0] == "wipe")
        {
            globals.newScreen = words[1];
            Add("transition", 1).AddComponent<transitionScript>().blackTexture = new Texture { name = "black" };
            words = new string[0];
        }
        Hold(words);
        frame++;
        Engine.Frame();
        return Report();
    }

    /// <summary>Sets what the keys and controllers hold in the next frame.</summary>
    static void Hold(string[] words)
    {
        var keys = new List<KeyCode>();
        var buttons = Enumerable.Range(0, 4).Select(_ => new List<int>()).ToArray();
        var sticks = Enumerable.Range(0, 4).Select(_ => new Dictionary<int, float>()).ToArray();
        foreach (string word in words)
        {
            // pad0:96 holds button 96 on controller 0, and pad2:axis=-1 puts -1 on controller 2's
            // axis 1, the only axis this sets. A non-number after axis= makes float.Parse throw
            // FormatException, which Main reports.
            var pad = Regex.Match(word, @"^pad([0-3]):(?:axis=(.+)|(\d+))$");
            if (Enum.GetNames<KeyCode>().Contains(word))
            {
                keys.Add(Enum.Parse<KeyCode>(word));
            }
            else if (pad.Success && pad.Groups[2].Success)
            {
                sticks[pad.Groups[1].Value[0] - '0'][1] = float.Parse(pad.Groups[2].Value, CultureInfo.InvariantCulture);
            }
            else if (pad.Success)
            {
                buttons[pad.Groups[1].Value[0] - '0'].Add(int.Parse(pad.Groups[3].Value));
            }
            else
            {
                throw new ArgumentException("unknown input: " + word);
            }
        }
        Input.Hold(keys);
        // All four controllers are set every frame, so a controller left out of the line has
        // nothing held and its stick at rest.
        for (int i = 0; i < 4; i++)
        {
            OuyaInput.Hold(i, buttons[i], sticks[i]);
        }
    }

    /// <summary>What changed since the last report: objects, names, sounds, scores, mode and GUI.</summary>
    List<string> Report()
    {
        var said = new List<string>();
        foreach (var gone in names.Keys.Except(Engine.scene).ToList())
        {
            said.Add($"- {gone.name} at {At(gone.transform.position)}");
            names.Remove(gone);
        }
        foreach (var gameObject in Engine.scene)
        {
            // A null entry is an object the constructor saw but Report has not yet told. It
            // appears as new, under whatever name its Start gave it, rather than as a rename.
            if (!names.TryGetValue(gameObject, out string was) || was == null)
            {
                said.Add($"+ {gameObject.name} at {At(gameObject.transform.position)}");
            }
            else if (was != gameObject.name)
            {
                said.Add($"{was} is now {gameObject.name}");
            }
            names[gameObject] = gameObject.name;
        }
        // Clips are cleared once told, so each sound is reported only in the frame it was played.
        said.AddRange(speaker.played.Select(clip => "sound " + clip.name));
        speaker.played.Clear();
        var values = new Dictionary<string, string>
        {
            ["p1score"] = globals.p1score.ToString(),
            ["p2score"] = globals.p2score.ToString(),
            ["gameMode"] = globals.gameMode,
            ["textures drawn"] = GUI.drawn.Count.ToString(),
        };
        // watched starts empty, so the first report lists all four values. After that a value is
        // told only when it differs from the last one told.
        foreach (var (what, value) in values.Where(v => watched.GetValueOrDefault(v.Key) != v.Value))
        {
            watched[what] = value;
            said.Add($"{what} {value}");
        }
        return said.Select(s => $"frame {frame}: {s}").ToList();
    }

    /// <summary>Every object left, the scores and each ship's shots.</summary>
    public List<string> Summary()
    {
        // sharedMaterial is read because reading material would give the renderer a copy of its
        // own.
        var said = Engine.scene.Select(o => $"{o.name} at {At(o.transform.position)} scale {At(o.transform.localScale)}"
            + (o.GetComponent<Renderer>()?.sharedMaterial is Material m ? $" colour {Colour(m.color)}" : "")).ToList();
        said.Add($"p1score {globals.p1score}");
        said.Add($"p2score {globals.p2score}");
        int[] shots = { p1script.shotsAvailable, p2Script.shotsAvailable, p3script.shotsAvailable, p4script.shotsAvailable };
        // totalPlayers 5 still lists four ships, and a negative value lists two.
        for (int i = 0; i < 2 + Math.Clamp(globals.totalPlayers, 0, 2); i++)
        {
            said.Add($"p{i + 1} shotsAvailable {shots[i]}");
        }
        return said;
    }

    static string At(Vector3 v) => FormattableString.Invariant($"({v.x:0.00}, {v.y:0.00})");

    static string Colour(Color c) => FormattableString.Invariant($"RGBA({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})");

    /// <summary>
    /// Exit code 2 means a bad argument or input word. Other exceptions are not caught here.
    /// </summary>
    static int Main(string[] args)
    {
        try
        {
            var game = new Game(args);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                game.Step(line).ForEach(Console.WriteLine);
            }
            game.Summary().ForEach(Console.WriteLine);
            return 0;
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
    }
}
