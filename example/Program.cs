// The host's part: Unity's player would run the frame loop and read the touch screen; here typed
// commands drive both.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] _args)
    {
        Application.persistentDataPath = _args.Length > 0 ? _args[0] : Path.Combine(Path.GetTempPath(), "game-save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.RegisterAll();
        SceneManager.LoadScene("Bootup");
        EngineHost.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                try
                {
                    runCommand(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (FormatException)
                {
                    EngineHost.Print("error: not a number in: " + line);
                }
            }
        }
        return 0;
    }

    private static void runCommand(string[] _words)
    {
        switch (_words[0])
        {
            case "wait" when _words.Length == 2:
                EngineHost.Run(number(_words[1]));
                break;
            case "click" when _words.Length == 2:
                click(_words[1]);
                break;
            case "touch" when _words.Length is 3 or 4:
                EngineHost.TouchDown(new Vector2(number(_words[1]), number(_words[2])), finger(_words, 3));
                break;
            case "move" when _words.Length is 3 or 4:
                EngineHost.TouchMove(new Vector2(number(_words[1]), number(_words[2])), finger(_words, 3));
                break;
            case "release" when _words.Length <= 2:
                EngineHost.TouchUp(finger(_words, 1));
                break;
            case "key" when _words.Length == 2 && _words[1] == "escape":
                EngineHost.PressKey(KeyCode.Escape);
                break;
            case "scene" when _words.Length == 2 && !EngineHost.HasScene(_words[1]):
                EngineHost.Print("error: no scene named " + _words[1]);
                break;
            case "scene" when _words.Length == 2:
                SceneManager.LoadScene(_words[1]);
                EngineHost.Frame();
                break;
            case "show":
                show(_words.Length > 1 ? _words[1] : null);
                break;
            default:
                EngineHost.Print("error: unknown command: " + string.Join(" ", _words));
                break;
        }
    }

    private static float number(string _word)
    {
        return float.Parse(_word, CultureInfo.InvariantCulture);
    }

    private static int finger(string[] _words, int _at)
    {
        return _words.Length > _at ? int.Parse(_words[_at], CultureInfo.InvariantCulture) : 0;
    }

    /// <summary>
    /// Clicks as a finger on the object would: its Button's onClick, else its OnMouseDown message;
    /// nothing once it is destroyed, as a finger presses it once a frame.
    /// </summary>
    public static void click(string _name)
    {
        GameObject target = EngineHost.SceneObjects.FirstOrDefault(_go => _go.activeInHierarchy && _go.name == _name);
        if (target == null)
        {
            EngineHost.Print("error: no active object named " + _name);
            return;
        }
        if (EngineHost.IsDestroying(target))
        {
            return;
        }
        Button button = target.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
        }
        else
        {
            target.SendMessage("OnMouseDown");
        }
    }

    private static void show(string _name)
    {
        var roots = EngineHost.SceneObjects.Where(_go => _go.activeInHierarchy && (_name == null ? _go.transform.parent == null : _go.name == _name)).ToList();
        if (roots.Count == 0)
        {
            EngineHost.Print("error: no active object named " + _name);
        }
        foreach (GameObject root in roots)
        {
            showTree(root.transform, 0);
        }
    }

    private static void showTree(Transform _t, int _depth)
    {
        if (!_t.gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', 2 * _depth) + _t.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#})", _t.position.x, _t.position.y);
        if (_t.localScale.x != 1f || _t.localScale.y != 1f)
        {
            line += string.Format(CultureInfo.InvariantCulture, " scale ({0:0.##}, {1:0.##})", _t.localScale.x, _t.localScale.y);
        }
        TextMeshProUGUI text = _t.GetComponent<TextMeshProUGUI>();
        if (text != null)
        {
            line += " \"" + text.text + "\"";
        }
        Graphic graphic = _t.GetComponent<Graphic>();
        SpriteRenderer spriteRenderer = _t.GetComponent<SpriteRenderer>();
        Color? color = graphic != null ? graphic.color : spriteRenderer != null ? spriteRenderer.color : _t.GetComponent<tk2dBaseSprite>()?.color;
        if (color.HasValue)
        {
            line += string.Format(CultureInfo.InvariantCulture, " colour ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", color.Value.r, color.Value.g, color.Value.b, color.Value.a);
        }
        Image image = _t.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            line += " sprite " + image.sprite.name;
        }
        EngineHost.Print(line);
        for (int i = 0; i < _t.childCount; i++)
        {
            showTree(_t.GetChild(i), _depth + 1);
        }
    }
}
