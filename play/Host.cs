/*
 * Drives the game from text: Main builds scene 0, then passes each line of standard input to Run
 * and writes its reply to standard output. Commands run Engine.Frame, set input that lasts one
 * frame, call a button handler through its script's static instance, or print the scene with Show.
 * Game time moves only inside Engine.Frame, so it stands still between commands.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part: starts at scene 0 and runs the commands read from standard input, one a line.
public static class Host
{
    public static void Main()
    {
        // Scene 0 is built and one frame run before any command, so Awake, Start and a first
        // Update have already happened.
        Start(0);
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    public static void Start(int scene)
    {
        Scenes.Register();
        // Load leaves timeScale as it was, so a new start resets it here.
        Time.timeScale = 1;
        Engine.Load(scene);
        Engine.Frame();
    }

    // Runs one command and returns what it prints.
    public static string Run(string line)
    {
        // Splits on spaces only and matches names case by case, so "Wait" gets the help text.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "wait":
                // Example: "wait 0.5" runs 0.5 × 60 = 30 frames; a missing or bad number gives 0
                // frames, as does a negative one.
                for (int i = (int)Math.Round(Number(words) / Engine.FrameTime); i > 0; i--) Engine.Frame();
                return "";
            case "click":
                Input.PressMouse();
                Engine.Frame();
                return "";
            case "key":
                // The key is held only for the frame run here, since Frame clears input at its
                // end.
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key)) return "keys: Space, O, P, U, I\n";
                Input.PressKey(key);
                Engine.Frame();
                return "";
            case "stick":
                // Runs no frame; the drag acts in the next command that runs frames.
                return Press("Canvas/VirtualRemote", () => Stick(Number(words)), false);
            case "eat":
                return Press("Player", () => Player.instance.OnPlayerButton());
            case "tip":
                return Press("Canvas/TipButton", () => PlayerManage.instance.OnTipButtonDowm());
            case "restart":
                return Press("Canvas/GameOver/GameOverButton", () => Demon.instance.OnButtonEvent());
            case "show":
                return Show();
            default:
                return "commands: wait SECONDS, click, key NAME, stick X, eat, tip, restart, show\n";
        }
    }

    static float Number(string[] words) =>
        words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;

    // A button works only while it is on screen; pressing it takes one frame.
    static string Press(string path, Action action, bool frame = true)
    {
        if (GameObject.Find(path) == null) return $"{path} is not on screen\n";
        action();
        if (frame) Engine.Frame();
        return "";
    }

    // Drags the joystick's handle to x times its radius; 0 lets go.
    static void Stick(float x)
    {
        var stick = ScrollCircle.instance;
        if (x == 0)
        {
            stick.OnEndDrag(new PointerEventData());
            return;
        }
        // The radius is 45% of the width, 90 for the 200-wide stick; "stick 0.5" sends a delta of
        // 45 minus the handle's current x, aiming it at 45, with no vertical delta.
        float radius = ((RectTransform)stick.transform).sizeDelta.x * 0.45f;
        stick.OnDrag(new PointerEventData { delta = new Vector2(Math.Clamp(x, -1, 1) * radius - stick.content.anchoredPosition.x, 0) });
    }

    // Every enabled Text and Image, and every active object with a script.
    public static string Show()
    {
        var s = new StringBuilder($"scene {Engine.sceneIndex}, timeScale {Time.timeScale}\n");
        foreach (var go in Engine.All())
        {
            if (!go.activeInHierarchy) continue;
            string path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) s.Append($"{path}: \"{text.text}\"\n");
            var image = go.GetComponent<Image>();
            if (image != null && image.enabled) s.Append($"{path}: image {image.sprite?.name ?? "-"}, fill {image.fillAmount:F2}\n");
            // A script here is a MonoBehaviour whose type comes from another assembly than
            // MonoBehaviour's own.
            if (Array.Exists(go.GetComponents<MonoBehaviour>(), m => m.GetType().Assembly != typeof(MonoBehaviour).Assembly))
            {
                var p = go.transform.position;
                var anim = go.GetComponent<Animator>();
                s.Append($"{path}: at ({p.x:F2}, {p.y:F2})" + (anim != null ? $", State {anim.GetInteger("State")}" : "") + "\n");
            }
        }
        return s.ToString();
    }
}
