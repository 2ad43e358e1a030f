// The example host: it loads the game's scene and plays it from commands typed on standard input,
// one a line, until the input ends (README.md lists them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>One frame runs after each command, and `wait` runs frames of this length.</summary>
    private const float frameTime = 1f / 30;

    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("DRESSUP_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dressup");
        GameScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }

    public static void Execute(string _line)
    {
        string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float dx = 0, dy = 0, seconds = 0;
        if (words.Length == 2 && words[0] == "click")
            Click(words[1]);
        else if (words.Length == 4 && words[0] == "drag" && TryParse(words[2], out dx) && TryParse(words[3], out dy))
            Drag(words[1], dx, dy);
        else if (words.Length == 2 && words[0] == "wait" && TryParse(words[1], out seconds))
            for (float waited = frameTime; waited < seconds; waited += frameTime)
                Engine.Frame(frameTime);
        else if (words.Length == 1 && words[0] == "show")
            Show();
        else if (words.Length > 0)
            Console.WriteLine("unknown command: " + _line);
        Engine.Frame(frameTime);
    }

    private static bool TryParse(string _word, out float _value)
    {
        return float.TryParse(_word, NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
    }

    /// <summary>Taps the active button or toggle of that name.</summary>
    private static void Click(string _name)
    {
        Button button = GameScene.root.GetComponentsInChildren<Button>(false).FirstOrDefault(x => x.gameObject.name == _name);
        Toggle toggle = GameScene.root.GetComponentsInChildren<Toggle>(false).FirstOrDefault(x => x.gameObject.name == _name);
        if (button != null)
            button.onClick.Invoke();
        else if (toggle != null)
            toggle.isOn = !toggle.isOn;
        else
            Console.WriteLine("no active button or toggle named " + _name);
    }

    /// <summary>Presses on the object, moves the pointer by _dx, _dy pixels and lets go; as in the
    /// engine, only an object with an enabled Collider2D gets the OnMouse messages.</summary>
    private static void Drag(string _name, float _dx, float _dy)
    {
        Collider2D collider = GameScene.root.GetComponentsInChildren<Collider2D>(false).FirstOrDefault(x => x.enabled && x.gameObject.name == _name);
        if (collider == null)
        {
            Console.WriteLine("nothing to drag named " + _name);
            return;
        }
        collider.gameObject.SendMessage("OnMouseDown");
        Engine.Frame(frameTime);
        Input.mousePosition += new Vector3(_dx, _dy, 0);
        collider.gameObject.SendMessage("OnMouseDrag");
        Engine.Frame(frameTime);
        collider.gameObject.SendMessage("OnMouseUp");
    }

    /// <summary>Each active object that has a sprite or a text: its name, the sprite's name or the
    /// text, and its position.</summary>
    private static void Show()
    {
        foreach (GameObject go in GameScene.root.GetComponentsInChildren<UnityEngine.Component>(false).Select(x => x.gameObject).Distinct())
        {
            Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            string text = go.GetComponent<Text>()?.text;
            if (sprite || text != null)
                Console.WriteLine(go.name + (sprite ? " [" + sprite.name + "]" : "") + (text != null ? " \"" + text + "\"" : "") + " at " + go.transform.position);
        }
    }
}
