using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Runs the scenes as play/ builds them, through the host's own commands.
static class Game
{
    public const string HpText = "Canvas/Hp/HpBackground/HpText";
    public const string PassTime = "Canvas/GameTime/PassTime";
    public const string PassCount = "Canvas/GameTime/PassCount";
    public const string Tip = "Canvas/Tip";

    public static void MainScene(int seed = 1)
    {
        Random.InitState(seed);
        Host.Start(1);
    }

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    public static GameObject Find(string path) => GameObject.Find(path);
    public static Vector3 At(string path) => Find(path).transform.position;
    public static float X => At("Player").x;
    public static string Text(string path) => Find(path).GetComponent<Text>().text;
    public static float Hp => float.Parse(Text(HpText));
    public static int State(string path) => Find(path).GetComponent<Animator>().GetInteger("State");
    public static float Fill(string path) => Find(path + "/TimeCanvas/Time").GetComponent<Image>().fillAmount;
    public static int Count(string name) => Engine.All().Count(g => g.name == name);

    // The sprite of an Image on screen, or null.
    public static string Shown(string path)
    {
        var image = Find(path)?.GetComponent<Image>();
        return image != null && image.enabled ? image.sprite?.name ?? "-" : null;
    }

    // Puts the player at a place, as the scripts' own SetPlayerPos does.
    public static void Place(float x, float y = 10)
    {
        Player.instance.SetPlayerPos(new Vector3(x, y));
        Engine.Frame();
    }

    public static void WalkTo(float x)
    {
        for (int i = 0; i < 2000 && Mathf.Abs(X - x) > 0.1f; i++) Run(X < x ? "stick 1" : "stick -1", "wait 0.0167");
        Run("stick 0", "wait 0.05");
    }

    // Runs frames and returns the x of each object of that name that appears, in order.
    public static List<float> Spawns(string name, float seconds)
    {
        var seen = new HashSet<GameObject>(Engine.All().Where(g => g.name == name));
        var xs = new List<float>();
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            foreach (var g in Engine.All())
                if (g.name == name && seen.Add(g)) xs.Add(g.transform.position.x);
        }
        return xs;
    }

    // Runs frames until the condition holds; false after the given seconds.
    public static bool Until(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }
}
