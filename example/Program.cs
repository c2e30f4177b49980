// The start: does Unity's part for this game. It registers the scenes and prefabs (Game), loads
// MainMenu and plays the commands read from stdin, one a line; quit, or the end of input, quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Game.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Run(line)) return;
        Host.Quit();
    }
}

/// <summary>The host's commands: wait, mouse, click, key, send, set, gui, screen, quit.</summary>
public static class Commands
{
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "wait": Host.Run(F(w[1])); break;
                case "mouse": Host.SetPointer(F(w[1]), F(w[2])); Host.Frame(); break;
                case "click": Host.SetPointer(F(w[1]), F(w[2])); Host.PressMouse(); Host.Frame(); break;
                case "key": Host.PressKey(w[1]); Host.Frame(); break;
                case "gui": Host.PressGui(string.Join(" ", w.Skip(1))); Host.Frame(); break;
                case "send": Send(w); Host.Frame(); break;
                case "set": SetValue(w); Host.Frame(); break;
                case "screen": Screen(); break;
                case "quit": Host.Quit(); return false;
                default: Console.WriteLine("Unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            Console.WriteLine("Bad command: " + line.Trim());
        }
        return true;
    }

    /// <summary>A live object by name; Name#2 is the second of that name.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject found = Host.Objects.Where(g => g.name == parts[0]).Skip(n - 1).FirstOrDefault();
        if (found == null) Console.WriteLine("No object " + name);
        return found;
    }

    static void Send(string[] w)
    {
        GameObject target = Find(w[1]);
        string arg = w.Length > 3 ? string.Join(" ", w.Skip(3)) : null;
        if (target != null) Host.UiEvent(() => target.SendMessage(w[2], arg));
    }

    static void SetValue(string[] w)
    {
        GameObject target = Find(w[1]);
        float value = F(w[2]);
        if (target != null) Host.UiEvent(() => Set(target, value));
    }

    static void Set(GameObject target, float value)
    {
        Slider slider = target.GetComponent<Slider>();
        Scrollbar bar = target.GetComponent<Scrollbar>();
        if (slider != null) { slider.value = value; if (slider.onValueChanged != null) slider.onValueChanged(); }
        else if (bar != null) { bar.value = value; if (bar.onValueChanged != null) bar.onValueChanged(); }
        else Console.WriteLine("No Slider or Scrollbar on " + target.name);
    }

    /// <summary>What the screen shows: texts, images, sprites, and colliders at their screen points.</summary>
    static void Screen()
    {
        Camera cam = Camera.main;
        Vector3 eye = cam == null ? Vector3.zero : cam.transform.position;
        Console.WriteLine("[screen] " + Application.loadedLevelName);
        foreach (GameObject g in Host.Objects.Where(Shown))
        {
            foreach (Text t in g.GetComponents<Text>().Where(t => t.enabled))
                Console.WriteLine("  text " + g.name + ": " + t.text);
            foreach (Image i in g.GetComponents<Image>().Where(i => i.enabled))
                Console.WriteLine("  image " + g.name + ": " + (i.sprite == null ? "(none)" : i.sprite.name)
                    + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.00") : ""));
            foreach (SpriteRenderer s in g.GetComponents<SpriteRenderer>().Where(s => s.enabled))
                Console.WriteLine("  sprite " + g.name + ": " + (s.sprite == null ? "(none)" : s.sprite.name));
            foreach (BoxCollider c in g.GetComponents<BoxCollider>().Where(c => c.enabled))
            {
                Vector3 p = g.transform.position + c.center - eye;
                Console.WriteLine("  collider " + g.name + " [" + g.tag + "] at " + p.x.ToString("0.##") + " " + p.y.ToString("0.##"));
            }
        }
    }

    /// <summary>Hidden under a disabled Canvas, such as the player's HUD outside the scenes that show it.</summary>
    static bool Shown(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.gameObject.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
        }
        return true;
    }
}
