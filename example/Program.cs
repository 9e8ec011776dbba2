// The host: does what Unity's player would do for the game here. It makes the persistent
// GameControll object, loads the scenes of Scenes.cs, and turns a player's typed commands into
// input, contacts and frames (README.md lists the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main sets up state once, then runs each input line as one command through Run. Run's helpers
/// advance the game one frame at a time.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // Invariant culture makes float.Parse of command words, and every printed number, use '.'
        // as the decimal mark whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int at = Array.IndexOf(args, "--prefs");
        // The path is the word after --prefs. With no such flag, or with the flag as the last
        // word, playerprefs.txt is used.
        PlayerPrefs.Open(at >= 0 && at + 1 < args.Length ? args[at + 1] : "playerprefs.txt");
        int seed = Array.IndexOf(args, "--seed");
        // With --seed the random generator starts from a fixed state, so a run can be repeated.
        if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        // Resources are registered before any object is made, so the prefabs and art exist when
        // the first scene loads.
        Assets.Register();
        GameObject game = new GameObject("GameControll");
        game.AddComponent<SaveControll>();
        game.AddComponent<Languages>();
        game.AddComponent<GameControll>();
        game.AddComponent<UIHoverListener>();
        game.AddComponent<AudioSource>();
        // The persistent object gets all its components before it is woken. The scene builder is
        // set before the first LoadScene, so Scenes.Build builds "Worlds".
        Runtime.Awaken(game);
        Runtime.sceneBuilder = Scenes.Build;
        Runtime.LoadScene("Worlds");

        string line;
        // Reading stops at end of input or at a line that trims to "quit", and prefs are saved
        // only after that. A failing command prints its message and the loop goes on.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        PlayerPrefs.Save();
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Runtime.Frame();
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                Frames(int.Parse(w[1]));
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                // The key is held for the given number of frames, then released: "key RightArrow
                // 30" holds it for 30 frames. The name must match a KeyCode member exactly, case
                // included.
                Input.held.Add(key);
                Frames(int.Parse(w[2]));
                Input.held.Remove(key);
                break;
            case "touch":
                // One touch at the given x and half the screen height lasts the given frames.
                // Clear then removes it along with any other touch.
                Input.touchList.Add(new Touch { position = new Vector2(float.Parse(w[1]), Screen.height / 2) });
                Frames(int.Parse(w[2]));
                Input.touchList.Clear();
                break;
            case "click":
                // Exactly two names mean a target and an object behind it. Otherwise the remaining
                // words join into one name, so "click Main Camera" finds "Main Camera".
                if (w.Length == 3) Click(Find(w[1]), Find(w[2]));
                else Click(Find(string.Join(" ", w.Skip(1))), null);
                break;
            case "drag":
                float dx = float.Parse(w[1]);
                // The press starts at the screen centre and is "down" for the first frame only.
                // Five frames then move it by dx/5 each, so "drag 100" steps 20 pixels and ends
                // 100 right of centre. An optional third word names the object that gets
                // OnMouseUpAsButton on release.
                Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                Input.mouseHeld = Input.mouseDown = true;
                Frames(1);
                Input.mouseDown = false;
                for (int i = 0; i < 5; i++)
                {
                    Input.mousePosition += new Vector3(dx / 5, 0, 0);
                    Frames(1);
                }
                Input.mouseHeld = false;
                if (w.Length > 2) Runtime.Message(Find(w[2]), "OnMouseUpAsButton");
                Frames(1);
                break;
            case "hit":
            case "part":
                // Both lists are taken before any contact changes. Every pairing of a first-name
                // object with a second-name object is set touching for "hit", or not touching for
                // "part".
                foreach (GameObject a in FindAll(w[1]).ToList())
                    foreach (GameObject b in FindAll(w[2]).ToList())
                        Physics2D.SetTouching(a, b, w[0] == "hit");
                break;
            case "move":
                GameObject moved = Find(w[1]);
                // z is kept. A velocity is set only when both of its numbers are given, and a z
                // rotation in degrees only when a seventh word is.
                moved.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), moved.transform.position.z);
                if (w.Length > 5) moved.GetComponent<Rigidbody2D>().velocity = new Vector2(float.Parse(w[4]), float.Parse(w[5]));
                if (w.Length > 6) moved.transform.rotation = Quaternion.Euler(0, 0, float.Parse(w[6]));
                break;
            case "load":
                SceneManager.LoadScene(w[1]);
                Frames(1);
                break;
            case "show":
                if (w.Length > 1) Show(Find(string.Join(" ", w.Skip(1))), 0);
                else Runtime.All().Where(g => g.transform.parent == null).ToList().ForEach(g => Show(g, 0));
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.values) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("error: unknown command " + w[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    static IEnumerable<GameObject> FindAll(string name)
    {
        var all = Runtime.All().Where(g => g.name == name).ToList();
        // Returns every object with exactly that name. With none, the call falls to Find, which
        // yields its one object or throws the "no object" error.
        return all.Count > 0 ? all : new[] { Find(name) };
    }

    // Presses on the object for one frame, releases on it, then one frame. A Button whose own Image
    // is off takes no click, as Unity's pointer reaches a Button only through its graphic. An object
    // behind a UI target gets the release too, as Unity's physics raycasts pass through UI.
    static void Click(GameObject target, GameObject behind)
    {
        Button button = target.GetComponent<Button>();
        EventSystem.pointerOverUI = button != null;
        Input.mouseHeld = Input.mouseDown = true;
        Frames(1);
        Input.mouseHeld = Input.mouseDown = false;
        if (button != null)
        {
            // A missing Image counts as enabled, since null != false. A disabled Button or a
            // disabled Image gets no onClick.
            if (button.enabled && target.GetComponent<Image>()?.enabled != false) button.onClick.Invoke();
        }
        else Runtime.Message(target, "OnMouseUpAsButton");
        if (behind != null) Runtime.Message(behind, "OnMouseUpAsButton");
        Frames(1);
        EventSystem.pointerOverUI = false;
    }

    static void Show(GameObject g, int depth)
    {
        string pad = new string(' ', depth * 2);
        Quaternion r = g.transform.rotation;
        // For a rotation about z only, the angle is 2·atan2(z, w) in degrees. A 90° turn has z = w
        // = 0.7071, giving 2·45 = 90.
        string angle = r == Quaternion.identity ? "" : " rot=" + Value((float)(2 * Math.Atan2(r.z, r.w) * 180 / Math.PI));
        Console.WriteLine(pad + g.name + (g.activeSelf ? "" : " off") + " " + g.transform.position + angle);
        foreach (Component c in g.GetComponents<Component>())
        {
            string values = Values(c);
            if (values != null) Console.WriteLine(pad + "  " + c.GetType().Name + values);
        }
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }

    static string Values(Component c)
    {
        // The specific cases come first, so a component matched there never reaches the
        // MonoBehaviour case. Types with no case return null and are not printed.
        switch (c)
        {
            case Text t: return " \"" + t.text.Replace("\n", "\\n") + "\"";
            case Image i: return " sprite=" + Name(i.sprite) + " color=" + i.color + " enabled=" + i.enabled + " fill=" + Value(i.fillAmount);
            case SpriteRenderer r: return " sprite=" + Name(r.sprite) + " color=" + r.color + " enabled=" + r.enabled;
            case Button b: return " enabled=" + b.enabled;
            case Rigidbody2D rb: return " velocity=" + rb.velocity + " angularVelocity=" + Value(rb.angularVelocity) + " kinematic=" + rb.isKinematic;
            case AudioSource a: return " clip=" + Name(a.clip) + " volume=" + Value(a.volume);
            case WheelJoint2D j: return " useMotor=" + j.useMotor + " motorSpeed=" + Value(j.motor.motorSpeed);
            case UnityEngine.Camera cam: return " background=" + cam.backgroundColor;
            case MonoBehaviour m:
                // Scripts print " off" when disabled, then each public instance field declared
                // outside the assembly that holds Component, so only the game's own fields appear.
                return (m.enabled ? "" : " off") + string.Concat(m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Where(f => f.DeclaringType.Assembly != typeof(Component).Assembly)
                    .Select(f => " " + f.Name + "=" + Value(f.GetValue(m))));
            default: return null;
        }
    }

    static string Name(UnityEngine.Object o)
    {
        return o == null ? "null" : o.name;
    }

    static string Value(object v)
    {
        // Engine objects print by name, and floats with at most three decimals (1.23456 gives
        // 1.235, 2.0 gives 2). Anything else goes through invariant conversion.
        return v is UnityEngine.Object o ? Name(o) : v is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
