// The start of the game: opens the main menu, then plays the engine's part for commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Commands, one a line ("#" starts a comment): wait SECONDS | click NAME | rclick | hover [NAME] | drag NAME SECONDS |
// slide NAME VALUE | mouse X Y | key Escape|Space | show. NAME is an active object's name in the main camera's view;
// a clone also answers to its prefab's name.
public static class Program
{
    public static void Main(string[] args)
    {
        Host.SetSaveFolder(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
        Scenes.Register();
        SceneManager.LoadScene("Zhucaidan");
        Host.Step();
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (!Run(line)) Console.WriteLine("? unknown command or name, skipped: " + line);
        }
    }

    // One command; false when it is unknown or names nothing.
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Host.Wait(seconds);
                return true;
            case "click":
            {
                GameObject g = Find(rest);
                if (g == null) return false;
                Point(g);
                Host.Press(g);
                Host.Step();
                Host.Release();
                Host.Step();
                return true;
            }
            case "rclick":
                Host.Press(null, 1);
                Host.Step();
                Host.Release(1);
                Host.Step();
                return true;
            case "hover":
            {
                GameObject g = rest.Length == 0 ? null : Find(rest);
                if (g == null && rest.Length > 0) return false;
                if (g == null) Host.Hover(null);
                else Point(g);
                Host.Step();
                return true;
            }
            case "drag":
            {
                GameObject g = FindWith(rest, out float held);
                if (g == null) return false;
                Point(g);
                Host.Press(g);
                Host.Step();
                Host.Wait(held);
                Host.Release();
                Host.Step();
                return true;
            }
            case "slide":
            {
                // The player drags a UI slider (0 to 1): its listeners run.
                Slider slider = FindWith(rest, out float value)?.GetComponent<Slider>();
                if (slider == null || value < 0 || value > 1) return false;
                slider.value = value;
                Host.Step();
                return true;
            }
            case "mouse":
            {
                string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ||
                    !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return false;
                Host.MoveMouse(new Vector3(x, y, 0));
                Host.Step();
                return true;
            }
            case "key" when rest == "Escape" || rest == "Space":
                Host.PressKey(rest == "Escape" ? KeyCode.Escape : KeyCode.Space);
                Host.Step();
                return true;
            case "show":
                Show();
                return true;
            default:
                return false;
        }
    }

    // The active object of that name that a player can point at: its position is in the main camera's view.
    // A clone ("name(Clone)", e.g. a card in its slot) answers to its prefab's name too.
    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
        Camera cam = Camera.main;
        if (g == null || cam == null) return null;
        Vector3 p = cam.WorldToScreenPoint(g.transform.position);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height ? g : null;
    }

    // "NAME NUMBER": the object as Find gives it, and the number; null when either is missing.
    static GameObject FindWith(string rest, out float number)
    {
        int cut = rest.LastIndexOf(' ');
        number = 0;
        if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return null;
        return Find(rest.Substring(0, cut).Trim());
    }

    // The mouse comes onto the object.
    static void Point(GameObject g)
    {
        Host.MoveMouse(g.transform.position);
        Host.Hover(g);
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    // What a player would see.
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}   time {Time.time:F2} s   gameState {First.gameState}   " +
                          $"screen {Screen.width}×{Screen.height} " + (Screen.fullScreen ? "full screen" : "window") +
                          $"   camera size {Camera.main?.orthographicSize}");
        foreach (TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            Console.WriteLine($"  text  {PathOf(t.transform)}: {t.text}");
        GameObject cam = GameObject.Find("Main Camera");
        First first = cam != null ? cam.GetComponent<First>() : null;
        if (first != null)
        {
            Console.WriteLine($"  sun {first.Sun}   wave {first.wellen}/{First.zombieChuguai?.Length}" + (first.isWin ? "   won: the trophy is out" : ""));
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("LivePlant"))
            {
                Planting p = g.GetComponent<Planting>();
                Console.WriteLine($"  plant  ID {p.ID} at ({p.X},{p.Y})  HP {p.HP}");
            }
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie"))
            {
                Zombie z = g.GetComponent<Zombie>();
                Console.WriteLine($"  zombie Id {z.Id} lane {z.line}  x {g.transform.position.x:F2}  HP {z.ZombieHp}");
            }
        }
        string save = Path.Combine(Application.persistentDataPath, "save.json");
        Console.WriteLine("  save " + (File.Exists(save) ? File.ReadAllText(save) : "(none)"));
    }
}
