/*
 * Drives the game from text. Boot installs the scenes and loads "Start", then Main reads one
 * command per line and Execute dispatches it to helpers that find objects by name, call public
 * handlers by reflection, press triggers, feed keys and taps, set designer fields, or let time
 * pass. After each command that changes state, Settle steps frames until fades and fresh loads are
 * done. The static flags editing and loaded are shared by these methods. ScreenText and RiderText
 * turn the live objects into text, and soundsSeen keeps each played sound from being printed
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part. It loads "Start", then reads one command a line from
/// standard input, does what a player's finger (or a designer's button) would, and prints what the
/// screen shows. Type "help" for the commands.
/// </summary>
public static class Program
{
    /// <summary>The store's catalogue: the six pack prices.</summary>
    public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>
    {
        { "skater_smallest_pack", "$0.99" }, { "skater_smaller_pack", "$4.99" }, { "skater_small_pack", "$9.99" },
        { "skater_big_pack", "$24.99" }, { "skater_bigger_pack", "$49.99" }, { "skater_biggest_pack", "$99.99" }
    };

    const string Help =
        "screen                      what the screen shows\n" +
        "call <object> <Handler>     call a UI handler on the named object, as its button would\n" +
        "press <object>              press the object (its EventTrigger: down, then up)\n" +
        "key down|up right|up        press or release an arrow key\n" +
        "tap                         tap the screen\n" +
        "close ad                    close the video ad that plays\n" +
        "wait <seconds>              let time pass\n" +
        "rider                       where the rider is and how fast it goes\n" +
        "edit <scene>                open a scene in the editor: nothing plays until 'play'\n" +
        "play                        leave the editor and play\n" +
        "set <object> <field> <value...>   set a designer field (numbers, true/false, names)\n" +
        "add <object> <Component>    add a script to the object\n" +
        "move <object> <x> <y>       move the object\n" +
        "show <object>               the object's position, children and script fields\n" +
        "Objects are found by name; 'Middle Floor#3' is the third of that name.";

    /// <summary>
    /// editing is set by "edit" and cleared by "play". loaded is set by the sceneLoaded hook and
    /// cleared by Settle and Boot.
    /// </summary>
    static bool editing, loaded;
    /// <summary>
    /// How many played sounds have already been printed.
    /// </summary>
    static int soundsSeen;

    /// <summary>Loads the first scene, as the player does when the game starts.</summary>
    public static void Boot()
    {
        // The prices are copied before the scenes are installed and the first scene loads.
        foreach (KeyValuePair<string, string> price in Prices) Stores.StoreCatalog.Prices[price.Key] = price.Value;
        Scenes.Install();
        SceneManager.sceneLoaded += (scene, mode) => loaded = true;
        SceneManager.LoadScene("Start");
        // One step loads "Start", then both flags are cleared so the first load doesn't count as
        // pending.
        Engine.Step();
        editing = loaded = false;
    }

    public static void Main(string[] args)
    {
        Boot();
        // One second of play runs before the first screen is printed.
        Engine.Run(1f);
        Console.WriteLine(ScreenText());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped without echo.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            // Any failure in a command is printed, and the loop goes on to the next line.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("Can't do that: " + e.Message); }
        }
    }

    /// <summary>Runs one command; then the frame goes on until any screen change has settled.</summary>
    public static void Execute(string line)
    {
        // The line is split on single spaces. rest is everything after the first word, trimmed;
        // for "call Pause Panel Resume" it is "Pause Panel Resume".
        string[] words = line.Split(' ');
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            // Read-only commands return early, so no frame passes.
            case "help": Console.WriteLine(Help); return;
            case "screen": Console.WriteLine(ScreenText()); return;
            case "rider": Console.WriteLine(RiderText()); return;
            case "show": Console.WriteLine(Show(Find(rest))); return;
            case "call": Call(rest); break;
            case "press": Press(Find(rest)); break;
            case "key":
                // Any word other than "right" means the up arrow, and any word other than "down"
                // releases the key.
                KeyCode key = words[2] == "right" ? KeyCode.RightArrow : KeyCode.UpArrow;
                if (words[1] == "down") Input.PressKey(key); else Input.ReleaseKey(key);
                break;
            case "tap": Input.Tap(); break;
            case "close": AdColony.Ads.CloseAd(); break;
            case "wait":
                if (editing) { Console.WriteLine("The editor is open: nothing plays until 'play'."); return; }
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "edit":
                // The scene is loaded and stepped once, then the method returns without Settle, so
                // the editor state holds still.
                if (!SceneManager.scenesInBuild.Contains(rest)) { Console.WriteLine("No scene named " + rest + " in the game."); return; }
                SceneManager.LoadScene(rest);
                Engine.Step();
                editing = true;
                Console.WriteLine("Editing " + SceneManager.GetActiveScene().name);
                return;
            case "play": editing = false; break;
            case "set": Set(rest); break;
            case "add":
                int split = rest.LastIndexOf(' ');
                // The last word names a type in "Assembly-CSharp". Passing true makes an unknown
                // name throw, which Main reports.
                Find(rest.Substring(0, split)).AddComponent(Type.GetType(rest.Substring(split + 1) + ", Assembly-CSharp", true));
                break;
            case "move":
                // The name is the words between the command and the last two. "move Middle Floor#3
                // 4 2" moves "Middle Floor#3" to (4, 2).
                Find(string.Join(" ", words.Skip(1).Take(words.Length - 3))).transform.position =
                    new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), 0);
                break;
            default: Console.WriteLine("Unknown command; type 'help'."); return;
        }
        // Commands that change state settle only outside the editor.
        if (!editing) Settle();
    }

    /// <summary>
    /// One frame, then more while a scene change is fading or a scene just loaded has yet to start;
    /// a fade is printed as the player sees it.
    /// </summary>
    public static void Settle()
    {
        string from = SceneManager.GetActiveScene().name;
        float darkest = 0;
        Engine.Step();
        // At most 300 extra frames, run while "Scene Fader" exists or a load has just been
        // flagged. Clearing loaded each pass gives a fresh load one extra frame.
        for (int i = 0; i < 300 && (GameObject.Find("Scene Fader") != null || loaded); i++)
        {
            loaded = false;
            GameObject fader = GameObject.Find("Scene Fader");
            // The fader's highest alpha is kept, to report how dark the fade got.
            if (fader != null && fader.GetComponent<Image>() != null) darkest = Math.Max(darkest, fader.GetComponent<Image>().color.a);
            Engine.Step();
        }
        if (darkest > 0)
            Console.WriteLine("Fade: " + from + " darkened to " + darkest + ", " + SceneManager.GetActiveScene().name + " brightened");
    }

    /// <summary>
    /// The active object of that name, those on screen first; "Name#n" is the n-th of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        // "Middle Floor#3" gives n = 3 and the name "Middle Floor". Since hash must be above 0, a
        // name starting with '#' is taken literally.
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0) { n = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
        // Objects on screen are sorted before hidden ones, and OrderBy is stable, so each group
        // keeps its hierarchy order.
        GameObject[] all = Objects().Where(go => go.name == name).OrderBy(go => !Visible(go)).ToArray();
        if (all.Length < n) throw new ArgumentException("no object named " + name + (n > 1 ? " #" + n : ""));
        return all[n - 1];
    }

    /// <summary>Every active object, each root followed by its children.</summary>
    static IEnumerable<GameObject> Objects()
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Collect(root, found);
        return found;
    }

    static void Collect(GameObject go, List<GameObject> found)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!go.activeInHierarchy) return;
        found.Add(go);
        for (int i = 0; i < go.transform.childCount; i++) Collect(go.transform.GetChild(i).gameObject, found);
    }

    static void Call(string rest)
    {
        // The last word is the method name. The first component with a public instance method of
        // that name is used, and it is invoked with no arguments.
        int split = rest.LastIndexOf(' ');
        GameObject target = Find(rest.Substring(0, split));
        string method = rest.Substring(split + 1);
        MonoBehaviour owner = target.GetComponents<MonoBehaviour>()
            .FirstOrDefault(mb => mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public) != null);
        if (owner == null) throw new ArgumentException(target.name + " has no handler " + method);
        owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public).Invoke(owner, null);
    }

    static void Press(GameObject target)
    {
        // The pressed object is also marked as selected, for handlers that read the current
        // selection.
        EventSystem.current.currentSelectedGameObject = target;
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        if (trigger == null) throw new ArgumentException(target.name + " has no EventTrigger");
        trigger.Press();
    }

    /// <summary>"set &lt;object&gt; &lt;field&gt; &lt;value...&gt;": the object's name may hold spaces.</summary>
    static void Set(string rest)
    {
        string[] words = rest.Split(' ');
        // Names are tried from longest to shortest. In "Pause Panel enabled true" the first try is
        // the name "Pause Panel", field "enabled", value "true". A missing object or field falls
        // through to a shorter name.
        for (int split = words.Length - 2; split >= 1; split--)
        {
            GameObject target;
            try { target = Find(string.Join(" ", words.Take(split))); }
            catch (ArgumentException) { continue; }
            foreach (Component c in target.GetComponents<Component>())
            {
                // Only public instance fields are matched, on the first component that has one by
                // that name.
                FieldInfo field = c.GetType().GetField(words[split], BindingFlags.Instance | BindingFlags.Public);
                if (field == null) continue;
                field.SetValue(c, Value(field.FieldType, words.Skip(split + 1).ToArray()));
                return;
            }
        }
        throw new ArgumentException("no such object and field");
    }

    static object Value(Type type, string[] words)
    {
        // Vectors read their parts as separate words, and Vector3 defaults z to 0. Unity object
        // fields take an object name, or "null" to clear. Any other field type gets the joined
        // text.
        string text = string.Join(" ", words);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(int)) return int.Parse(text);
        if (type == typeof(float)) return Number(text);
        if (type == typeof(Vector2)) return new Vector2(Number(words[0]), Number(words[1]));
        if (type == typeof(Vector3)) return new Vector3(Number(words[0]), Number(words[1]), words.Length > 2 ? Number(words[2]) : 0);
        if (type.IsEnum) return Enum.Parse(type, text);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return text == "null" ? null : Find(text);
        return text;
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse the same under any locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static bool Visible(GameObject go)
    {
        // An object counts as hidden when it or any ancestor has zero x or y scale, even while it
        // is active.
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        return go.activeInHierarchy;
    }

    /// <summary>
    /// Newlines become " / ", so each text stays on one output line.
    /// </summary>
    static string Flat(string text) { return text.Replace("\n", " / "); }

    /// <summary>What the screen shows: scene, panels, dialog, texts, banner and the like.</summary>
    public static string ScreenText()
    {
        List<string> lines = new List<string> { "== " + SceneManager.GetActiveScene().name + (editing ? " (editor)" : "") + " ==" };
        GameObject[] all = Objects().ToArray();
        // Panels are recognised only by the " Panel" name suffix.
        string[] panels = all.Where(go => go.name.EndsWith(" Panel") && Visible(go)).Select(go => go.name).ToArray();
        if (panels.Length > 0) lines.Add("Panels: " + string.Join(", ", panels));
        // The dialog is the first "Box" under "DialogBox". Its title is child 0 and its body is
        // child 1.
        GameObject box = all.Where(go => go.name == "Box" && go.transform.parent != null && go.transform.parent.name == "DialogBox").FirstOrDefault();
        if (box != null && Visible(box))
            lines.Add("Dialog: " + box.transform.GetChild(0).GetComponent<Text>().text + " - " + Flat(box.transform.GetChild(1).GetComponent<Text>().text));
        string[] texts = all.Where(go => go.GetComponent<Text>() != null && Visible(go) && go.GetComponent<Text>().text != "")
            .Select(go => go.name + ": " + Flat(go.GetComponent<Text>().text)).ToArray();
        if (texts.Length > 0) lines.Add("Texts: " + string.Join(" | ", texts));

        LevelBoxScript[] tiles = all.Select(go => go.GetComponent<LevelBoxScript>()).Where(b => b != null).ToArray();
        if (tiles.Length > 0)
        {
            // A tile counts as open when its sprite differs from its locked image. Open tiles are
            // listed with their icons.
            string[] open = tiles.Where(b => b.GetComponent<Image>().sprite != b.lockedLevelImage).Select(TileText).ToArray();
            lines.Add("Tiles open: " + string.Join(", ", open) + "; locked: " + (tiles.Length - open.Length));
        }
        MainCamWorldSelect worlds = all.Select(go => go.GetComponent<MainCamWorldSelect>()).FirstOrDefault(w => w != null);
        if (worlds != null)
            lines.Add("Cards: " + string.Join(", ", worlds.allLevelDemos.Select(card =>
                card.name + " x " + card.transform.localPosition.x.ToString("0") + " scale " + card.transform.localScale.x.ToString("0.###"))));
        if (all.Any(go => go.GetComponent<Movement>() != null)) lines.Add(RiderText());

        if (GoogleMobileAds.Api.InterstitialAd.ShownCount > 0) lines.Add("Interstitials shown: " + GoogleMobileAds.Api.InterstitialAd.ShownCount);
        if (AllAdsManager.banner != null)
            lines.Add("Banner: " + (AllAdsManager.banner.IsVisible ? "shown, " + AllAdsManager.banner.GetHeightInPixels() + " px" : "hidden"));
        if (AudioListener.pause) lines.Add("Sound: paused");
        if (GUI.labels.Count > 0) lines.Add("Labels: " + string.Join(" | ", GUI.labels));
        GameObject sound = GameObject.FindGameObjectWithTag("SoundManager");
        if (sound != null)
        {
            List<string> played = sound.GetComponent<AudioSource>().played;
            // Only sounds played since the last report are printed, and the count then moves up to
            // cover them.
            if (played.Count > soundsSeen) lines.Add("Sounds: " + string.Join(", ", played.Skip(soundsSeen)));
            soundsSeen = played.Count;
        }
        GameObject music = GameObject.FindGameObjectWithTag("StartMusic");
        if (music != null) lines.Add("Music volume: " + music.GetComponent<AudioSource>().volume);
        // Defaults of 10 hearts and 0 stars are shown when nothing has been saved.
        lines.Add("Hearts saved: " + PlayerPrefs.GetInt("TotalLives", 10) + ", stars saved: " + PlayerPrefs.GetInt("TotalStars", 0));
        return string.Join("\n", lines);
    }

    static string TileText(LevelBoxScript tile)
    {
        string icons = "";
        // The first three children are the star, trophy and no-slam icons; only active ones are
        // listed. A GUITween on the tile marks it as pulsing.
        for (int i = 0; i < 3; i++)
            if (tile.transform.GetChild(i).gameObject.activeSelf) icons += " " + tile.transform.GetChild(i).name;
        return tile.name + icons + (tile.GetComponent<GUITween>() != null ? " (pulsing)" : "");
    }

    public static string RiderText()
    {
        GameObject rider = GameObject.FindGameObjectWithTag("Player");
        if (rider == null) return "No rider here.";
        Vector2 v = rider.GetComponent<Rigidbody2D>().velocity;
        // Lives default to 3 when nothing is saved.
        return "Rider: at " + rider.transform.position + ", speed " + v + ", angle " + rider.transform.localEulerAngles.z.ToString("0.#")
            + (Movement.isStarted ? ", riding" : ", waiting") + (Movement.isDead ? ", down" : "")
            + (rider.GetComponent<Movement>().m_IsOnRail ? ", on the rail" : "") + "; lives left " + PlayerPrefs.GetInt("CurrentLives", 3);
    }

    static string Show(GameObject go)
    {
        List<string> lines = new List<string> { go.name + " at " + go.transform.position + " scale " + go.transform.localScale + " tag " + go.tag };
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            // Only public instance fields are listed. An EdgeCollider2D also lists its points to
            // four decimals.
            IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Select(f => f.Name + "=" + Describe(f.GetValue(c)));
            if (c is EdgeCollider2D)
                fields = fields.Concat(new[] { "points=" + string.Join(" ", ((EdgeCollider2D)c).points.Select(p =>
                    "(" + p.x.ToString("0.####", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.####", CultureInfo.InvariantCulture) + ")")) });
            lines.Add("  " + c.GetType().Name + " " + string.Join(", ", fields));
        }
        if (go.transform.childCount > 0)
        {
            List<string> children = new List<string>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                children.Add(child.name + " " + child.position);
            }
            lines.Add("  children: " + string.Join("; ", children));
        }
        return string.Join("\n", lines);
    }

    static string Describe(object value)
    {
        if (value == null) return "null";
        // A destroyed Unity object compares as false, so it prints as "null". Arrays and lists are
        // described element by element.
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
        if (value is Array) return "[" + string.Join(" ", ((Array)value).Cast<object>().Select(Describe)) + "]";
        if (value is System.Collections.IList) return "[" + string.Join(" ", ((System.Collections.IList)value).Cast<object>().Select(Describe)) + "]";
        return value.ToString();
    }
}
