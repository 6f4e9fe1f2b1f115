/*
 * Commands.Run splits each line on spaces and picks a case from the first word and the word count.
 * Wait hands its seconds to Engine.Run; key, axis and mouse set Input state; slide, click and hit
 * reach straight into scene components; show prints the active hierarchy and then calls
 * Engine.Draw. A line that matches no case, or fails a case's guard, is echoed back as unreadable.
 */
using System;
using System.Globalization;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Does Unity's part as the host: registers the scenes, loads "Start", then runs the commands read
/// from standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Sets the invariant culture for the whole run, so ToString("0.##") in show always writes
        // a point as the decimal separator.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load("Start");
        string line;
        // Quit is tested before each read, so once a command quits the game the loop ends without
        // waiting for another line.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // A two-word axis name splits into four words, and joining the middle two gives the
        // three-word axis shape, e.g. axis Mouse X 0.5.
        if (w.Length == 4 && w[0] == "axis")
            w = new[] { w[0], w[1] + " " + w[2], w[3] }; // "Mouse X"
        float v;
        // The key is the first word plus the count, e.g. "click Play" gives "click 2"; when a
        // guard fails, such as wait with a non-number, control leaves the switch and reaches the
        // error line.
        switch (w.Length == 0 ? "" : w[0] + " " + w.Length)
        {
            case "":
                return;
            case "wait 2" when Number(w[1], out v):
                Engine.Run(v);
                return;
            case "click 2":
            case "click 3":
                Click(w[1], w.Length == 3 ? w[2] : null);
                return;
            case "key 2" when Enum.TryParse(w[1], out KeyCode key):
                Input.Press(key);
                return;
            case "axis 3" when Number(w[2], out v):
                Input.Axes[w[1]] = v;
                return;
            case "mouse 3" when Number(w[1], out float x) && Number(w[2], out v):
                Input.mousePosition = new Vector3(x, v, 0);
                return;
            case "slide 2" when Number(w[1], out v) && GameObject.Find("Slider"):
                GameObject.Find("Slider").GetComponent<UISlider>().value = v;
                return;
            case "hit 3" when Number(w[2], out v):
                Hit(w[1], v);
                return;
            case "load 2":
                Application.LoadLevel(w[1]);
                return;
            case "show 1":
                Show();
                return;
        }
        Console.WriteLine("cannot read: " + line);
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // What an NGUI button does: sends method to "UI Root" with the button as the sender.
    static void Click(string method, string button)
    {
        GameObject root = GameObject.Find("UI Root");
        GameObject sender = button == null ? null : GameObject.Find(button);
        // && binds tighter than ||: the click fails if UI Root is missing or a named button is
        // missing, while a click with no button goes ahead with a null sender.
        if (root == null || button != null && sender == null)
        {
            Console.WriteLine("nothing to click: " + (root == null ? "UI Root" : button));
            return;
        }
        new EventCallback { Target = root.GetComponent<MonoBehaviour>(), MethodName = method }
            .Execute(sender == null ? null : sender.GetComponent<UIButton>());
    }

    // A shell strikes: an enemy takes the damage to its health, the player's ship loses it from its bar.
    static void Hit(string name, float damage)
    {
        GameObject target = GameObject.Find(name);
        // MoveAiTank is tried first, so an object holding both scripts is hit as an enemy.
        if (target && target.GetComponent<MoveAiTank>())
            target.GetComponent<MoveAiTank>().HealthFunc(damage);
        else if (target && target.GetComponent<ShipController>())
            target.GetComponent<ShipController>().myhealthbar -= damage;
        else
            Console.WriteLine("nothing to hit: " + name);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene + ", language " + LocalizationManager.CurrentLanguage);
        foreach (GameObject root in Engine.Roots)
        {
            Show(root, "");
        }
        Engine.Draw();
    }

    static void Show(GameObject go, string indent)
    {
        // Returning here skips the whole subtree, so children of an inactive object are never
        // printed.
        if (!go.activeSelf || go.hideFlags == HideFlags.HideAndDontSave)
            return;
        UILabel label = go.GetComponent<UILabel>();
        UISprite sprite = go.GetComponent<UISprite>();
        UISlider slider = go.GetComponent<UISlider>();
        Console.WriteLine(indent + go.name
            + (label ? " \"" + label.text + "\"" : "")
            + (sprite ? " fill " + sprite.fillAmount.ToString("0.##") : "")
            + (slider ? " value " + slider.value.ToString("0.##") : ""));
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, indent + "  ");
        }
    }
}
