// The host's part: starts the game in Menu and plays the player's commands on the frame loop, printing
// what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// A new world whose saved files go to the folder given, with the scenes registered and Menu
    /// loaded.
    /// </summary>
    public static void Start(string dataPath)
    {
        Host.Reset(dataPath);
        Scenes.Register();
        Host.LoadScene("Menu");
    }

    /// <summary>
    /// Runs one command; key takes two frames, show none, wait its seconds, the others one.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "key":
                // Down for a frame, then up for the next one.
                Host.Press(Key(argument));
                Host.Step();
                break;
            case "down":
                Host.Hold(Key(argument));
                break;
            case "up":
                Host.Release(Key(argument));
                break;
            case "wait":
                Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            case "click":
                Button button = Clickable(argument);
                if (button == null)
                {
                    Host.Print("No hay botón \"" + argument + "\".");
                    return;
                }
                button.onClick.Invoke();
                break;
            case "hover":
            case "leave":
            case "set":
                int space = argument.LastIndexOf(' ');
                GameObject target = Named(words[0] == "set" && space > 0 ? argument.Substring(0, space) : argument);
                if (target == null)
                {
                    Host.Print("No hay ningún objeto \"" + argument + "\".");
                    return;
                }
                if (words[0] == "hover")
                {
                    Host.PointerEnter(target);
                }
                else if (words[0] == "leave")
                {
                    Host.PointerExit(target);
                }
                else
                {
                    SetControl(target, argument.Substring(space + 1));
                }
                break;
            case "rightclick":
                string[] point = argument.Split(' ');
                Host.ClickWorld(1, new Vector3(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture), 0));
                break;
            case "show":
                Show();
                return;
            default:
                Host.Print("Órdenes: key K, down K, up K, wait S, click NOMBRE, hover NOMBRE, leave NOMBRE, set NOMBRE VALOR, rightclick X Y, show");
                return;
        }
        Host.Step();
    }

    private static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// The first active object of that name, or null.
    /// </summary>
    public static GameObject Named(string name)
    {
        foreach (GameObject go in Host.Objects)
        {
            if (go.name == name && go.activeInHierarchy)
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// A button that a click reaches, by its name or the text it shows.
    /// </summary>
    private static Button Clickable(string name)
    {
        foreach (GameObject go in Host.Objects)
        {
            Button button = go.GetComponent<Button>();
            Text text = go.GetComponent<Text>();
            if (button != null && Host.Clickable(go) && (go.name == name || (text != null && text.text == name)))
            {
                return button;
            }
        }
        return null;
    }

    private static void SetControl(GameObject go, string value)
    {
        if (go.GetComponent<Slider>() != null)
        {
            go.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (go.GetComponent<Toggle>() != null)
        {
            go.GetComponent<Toggle>().isOn = bool.Parse(value);
        }
        else
        {
            TMP_Dropdown dropdown = go.GetComponent<TMP_Dropdown>();
            dropdown.value = dropdown.options.FindIndex(option => option.text == value);
        }
    }

    /// <summary>
    /// The scene's name, each visible text and control with its object's name, the animator
    /// parameters that are set, and where the player, villagers and enemies stand.
    /// </summary>
    public static void Show()
    {
        Host.Print("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy || Hidden(go))
            {
                continue;
            }
            var parts = new List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
            {
                parts.Add("\"" + text.text.Replace("\n", " | ") + "\"");
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                parts.Add(slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString("0.##", CultureInfo.InvariantCulture));
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                parts.Add(toggle.isOn ? "[x]" : "[ ]");
            }
            TMP_Dropdown dropdown = go.GetComponent<TMP_Dropdown>();
            if (dropdown != null)
            {
                parts.Add("<" + dropdown.captionText + ">");
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.Describe().Length > 0)
            {
                parts.Add("{" + animator.Describe() + "}");
            }
            if (go.tag == "Player" || go.tag == "Enemy" || go.tag == "EnemyInBattle" || go.GetComponent<NPCDialog>() != null)
            {
                parts.Add("en " + (Vector2)go.transform.position);
            }
            if (parts.Count > 0)
            {
                Host.Print("  " + go.name + ": " + string.Join(" ", parts));
            }
        }
    }

    /// <summary>
    /// Under a CanvasGroup that is faded out.
    /// </summary>
    private static bool Hidden(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0)
            {
                return true;
            }
        }
        return false;
    }
}
