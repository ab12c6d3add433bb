/*
 * Builds both scenes in code: Register gives TitleScene and MainScene to Engine.AddScene as 0 and
 * 1, and Engine.Load runs the one asked for. Every object comes from Make and a slash path; Box,
 * Body, Food and Clip add a collider, a rigidbody, a food tag or an animation clip and return the
 * same object, so the calls nest. MainScene calls Prefabs first, registering the prefab objects
 * with Resources before the scene's own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The host's part: the two scenes that the scripts expect, built from what they look up, with the
// prefabs and the animation clips that they load. Roots take world positions, children offsets
// from their parent. The main strip runs along y = 10 over twelve ground areas from x = 40 to 520:
// portals, the start at x = 100 with its food, then Akdo, Barbarian, Dragon, Hand, Mouse and Treant.
// The five special spots Transmit_9..13 lie at y = 100, x = 100..500, each with its hazard to the
// right and a TransmitSpecial 2 units to the left.
public static class Scenes
{
    /// <summary>
    /// Engine.Load finds builders by these keys, so loading any index but 0 or 1 throws
    /// KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, TitleScene);
        Engine.AddScene(1, MainScene);
    }

    static void TitleScene()
    {
        UI("Title", typeof(Title));
        UI("Title/SceneLoad");
        UI("Title/SceneLoad/RateBG", typeof(Image));
        UI("Title/SceneLoad/RateBG/Rate", typeof(Image));
        // The first pass makes Title/ExplainImageBase as a missing parent; the later passes find
        // it, so all seven images share it.
        for (int i = 0; i < 7; i++) UI("Title/ExplainImageBase/ExplainImage" + i, typeof(Image));
        UI("Title/Word", typeof(Image));
    }

    static void MainScene()
    {
        Prefabs();

        var player = Make("Player", 100, 10, typeof(Animator), typeof(AudioSource), typeof(Player));
        player.tag = "Player";
        Body(Box(player, 1, 1, false), 0);
        // At timeScale 1 each frame advances the clip 1/60 s, so while State is 3 this 0.8 s clip
        // repeats about every 48 frames, sending its three events on each pass.
        Clip(player, 3, 0.8f, "OnAnimationEvents", (0.15f, 1), (0.3f, 2), (0.7f, 0));
        Make("Player/EatPos", 1.2f, 0);
        Make("Main Camera", 100, 12, typeof(Camera));
        Make("PlayerManage", 0, 0, typeof(AudioSource), typeof(PlayerManage));
        Make("FoodManage", 0, 0, typeof(FoodManage));
        Make("GameCourse", 0, 0, typeof(Animator), typeof(GameCourse));
        var demon = Make("Demon", 100, 16, typeof(Animator), typeof(AudioSource), typeof(Demon));
        Clip(demon, 1, 1, "OnAnimationEvents", (0.9f, 0));
        Make("Demon/DemonTimeCanvas/Score/CurrentScore", 0, 0, typeof(Text));
        Make("Demon/DemonTimeCanvas/Score/NeedScore", 0, 0, typeof(Text));

        UI("Canvas");
        // The 200-wide box gives Host.Stick a radius of 200 × 0.45 = 90.
        var stick = UI("Canvas/VirtualRemote", typeof(ScrollCircle));
        ((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
        // Made with UI so its transform casts to RectTransform; Host.Stick reads this content's x.
        stick.GetComponent<ScrollCircle>().content = (RectTransform)UI("Canvas/VirtualRemote/Handle").transform;
        // Missing parents such as Canvas/Hp and Canvas/Hp/HpBackground are made here, with
        // RectTransforms too.
        UI("Canvas/Hp/HpBackground/HpValue", typeof(Image));
        UI("Canvas/Hp/HpBackground/HpText", typeof(Text));
        UI("Canvas/Hp/HpBackground/HpMaxText", typeof(Text));
        UI("Canvas/PassName", typeof(Image));
        UI("Canvas/TipButton", typeof(Image));
        UI("Canvas/TipButton/TipImage", typeof(Image));
        UI("Canvas/GameTime/PassTime", typeof(Text));
        UI("Canvas/GameTime/PassCount", typeof(Text));
        UI("Canvas/GameOver", typeof(Image));
        UI("Canvas/GameOver/GameOverButton", typeof(Image));
        UI("Canvas/Tip", typeof(Image));
        UI("Canvas/SMS_Notifier/SMS1", typeof(Image));
        UI("Canvas/SMS_Notifier/SMS2", typeof(Image));

        float[] strip = { 100, 70, 123, 175, 228, 293 };
        for (int i = 0; i < strip.Length; i++) Make("TransmitPos/Transmit_" + i, strip[i], 10);
        // For i = 9: Transmit_9 at (100, 100) and the 1 by 1 trigger of TransmitSpecial_9 at (98,
        // 100); i = 13 gives 500 and 498.
        for (int i = 9; i <= 13; i++)
        {
            Make("TransmitPos/Transmit_" + i, (i - 8) * 100, 100);
            Box(Make("TransmitSpecial_" + i, (i - 8) * 100 - 2, 100, typeof(TransmitSpecial)), 1, 1, true);
        }
        // index and numbers are set during the build, which Engine.Load finishes before its Wake
        // pass.
        Box(Make("Transmit", 80, 10, typeof(Transmit)), 1, 2, true).GetComponent<Transmit>().index = 1;
        Box(Make("TransmitLord", 62, 10, typeof(TransmitLord)), 1, 2, true).GetComponent<TransmitLord>().numbers = new[] { 2, 3, 4, 5 };
        Make("TransmitLord/Canvas/Image/Text", 0, 2, typeof(Text));
        // Ground i is placed at x = 60 + 40i, 40 apart, the same as its width, so Ground0 is at 60
        // and Ground11 at 500; each solid box is 1.2 tall at y = 9.
        for (int i = 0; i < 12; i++)
            Box(Make("Ground" + i, 60 + 40 * i, 9, typeof(PassManage)), 40, 1.2f, false).GetComponent<PassManage>().passIndex = i;

        float[] flowers = { 94, 418, 310 };
        // Names follow the array order, not x: Flower1 is at 418 and Flower2 at 310.
        for (int i = 0; i < flowers.Length; i++) Grows("FlowerBase/Flower" + i, flowers[i], typeof(Flower), foodType.Flower);
        Grows("Egg", 107, typeof(Egg), foodType.Egg);
        Grows("Fruit", 114, typeof(Fruit), foodType.Fruit);
        Grows("Rat", 356, typeof(Rat), foodType.Rat);
        Make("TreesBase/Trees", 88, 10, typeof(AudioSource), typeof(Trees));
        Make("TreesBase/Trees/TimeCanvas/Time", 0, 4, typeof(Image));
        Make("TreesBase/Trees/AppleSpawnPos", 0, 3);
        Make("TreesBase/Trees/ApplePickupPos", 0, 0);

        Make("Akdo", 150, 14, typeof(AudioSource), typeof(Akdo));
        // The -4 offset puts Akdo's LookPos on the strip line at (150, 10); Hand, Mouse and Treant
        // do the same from y = 14.
        Make("Akdo/LookPos", 0, -4);

        float[] wander = { 192, 197, 203, 208 };
        for (int i = 0; i < wander.Length; i++) Make("BarbarianPos/BarbarianPos" + (i + 1), wander[i], 10);
        var barbarian = Make("Barbarian", 200, 10, typeof(Animator), typeof(AudioSource), typeof(Barbarian_Adult));
        barbarian.tag = "Barbarian";
        Body(barbarian, 0);
        Clip(barbarian, 3, 0.8f, "OnAnimationEvents", (0.4f, 3), (0.75f, 0));
        Make("Barbarian/TimeCanvas/Time", 0, 2, typeof(Image));
        Make("Barbarian/KidPos", -1, 0);

        Make("DragonBase/RayPos", 260, 10);
        var dragon = Make("Dragon", 260, 12, typeof(Animator), typeof(AudioSource), typeof(Dragon));
        Body(dragon, 0);
        // Two clips by state: SetInteger restarts clip time at 0 when State changes, so switching
        // between 1 and 3 always begins a clip from its start.
        Clip(dragon, 1, 1, "OnAnimationEvents", (0.4f, 1), (0.9f, 0));
        Clip(dragon, 3, 0.6f, "OnAnimationEvents", (0.3f, 3));
        Make("Dragon/TopPos", -1, 0.5f);
        Make("Dragon/LookMessage2", 0, 1.5f, typeof(SpriteRenderer));
        Box(Make("Building", 250, 10), 4, 4, true).tag = "Building";

        Make("Hand", 310, 14, typeof(Hand));
        Make("Hand/LookPos", 0, -4);
        // Hand1..3 at offsets -1.5, 0 and 1.5, 7 below Hand: world (308.5, 7), (310, 7) and
        // (311.5, 7).
        for (int i = 1; i <= 3; i++) Make("Hand/Hand" + i, (i - 2) * 1.5f, -7);

        var mouse = Make("Mouse", 362, 14, typeof(Animator), typeof(AudioSource), typeof(Mouse));
        // Mouse and Treant send OnAnimationEvent, singular; Engine.Send matches methods by exact
        // name and one argument, so this must name the script's method.
        Clip(mouse, 1, 1, "OnAnimationEvent", (0.4f, 1), (0.9f, 0));
        Make("Mouse/LookPos", 0, -4);
        Make("Mouse/MouseMessage", 0, 1.5f, typeof(SpriteRenderer));
        // Offsets -11 to -0.2 in steps of 1.2: world x 351 to 361.8 at y = 7, all left of the
        // mouse.
        for (int i = 0; i < 10; i++) Make("Mouse/AttackPos" + i, -11 + 1.2f * i, -7);

        var treant = Make("Treant", 430, 14, typeof(Animator), typeof(AudioSource), typeof(Treant));
        Clip(treant, 1, 1, "OnAnimationEvent", (0.4f, 1), (0.9f, 0));
        // RayPoa1 and RayPoa2 lie 15 either side on the strip line: (415, 10) and (445, 10).
        Make("Treant/RayPoa1", -15, -4);
        Make("Treant/RayPoa2", 15, -4);
        Make("Treant/AttackPos", -3, -4);
        Make("Treant/message", 0, 2);

        Make("FoamBase", 104, 100, typeof(AudioSource), typeof(FoamBase));
        // The -4 offset puts FoamBase's SpawnPos at (100, 100), the Transmit_9 spot.
        Make("FoamBase/SpawnPos", -4, 0);
        Make("FoamBase/LookPos", 0, 0);
        Make("IronBase", 206, 100, typeof(IronBase));
        Make("IronBase/LookPos", 0, 0);
        // SpawnPos lands at (212, 103); the two attack points lie 3 above and below the row at x =
        // 200.
        Make("IronBase/SpawnPos", 6, 3);
        Make("IronAttackBase/IronAttackPos1", 200, 103);
        Make("IronAttackBase/IronAttackPos2", 200, 97);
        Box(Make("IronAttack", 200, 97, typeof(IronAttack)), 1, 1, true);
        Body(Make("Magic", 304, 100, typeof(Magic)), 0);
        Make("Magic/LookPos", 0, 0);
        Make("Magic/LookMessage", 0, 1.5f, typeof(SpriteRenderer));
        // Four corners 3 out from Magic at (304, 100) and one 4 straight above, at (304, 104).
        float[,] magic = { { -3, 3 }, { 3, 3 }, { -3, -3 }, { 3, -3 }, { 0, 4 } };
        for (int i = 0; i < 5; i++) Make("Magic/AttackPos" + i, magic[i, 0], magic[i, 1]);
        Make("TumblerBase", 400, 100, typeof(AudioSource), typeof(TumblerBase));
        Make("TumblerBase/LookPos", 0, 0);
        Make("TumblerBase/AttackPos", 0, 0);
        Make("WeaselBase/LookTrans", 505, 100);
        float[] appear = { 504, 507, 510 };
        for (int i = 0; i < appear.Length; i++) Make("WeaselBase/AppearPos" + i, appear[i], 100);
        Make("Weasel", 504, 100, typeof(AudioSource), typeof(Weasel));
        Make("Weasel/LookPos", 0, 0);
    }

    // The 17 prefabs of Resources.Load<GameObject>, each with what its script and its hunters need.
    static void Prefabs()
    {
        Box(Food(Prefab("Star"), foodType.Star), 0.5f, 0.5f, true);
        Prefab("PlayerEatTeXiao", typeof(PlayerEatTeXiao));
        Prefab("PlayerHurtTeXiao", typeof(PlayerEatTeXiao));
        Box(Prefab("AkdoAttack", typeof(AkdoAttack)), 1, 1, true);
        Body(Box(Food(Prefab("Barbarian_Kid", typeof(Animator), typeof(Barbarian_Kid)), foodType.Barbarian), 1, 1.5f, true), 0);
        Prefab("LookMessage", typeof(SpriteRenderer), typeof(LookMessage));
        Body(Box(Prefab("DragonBullet", typeof(DragonBullet)), 0.5f, 0.5f, true), 0);
        Box(Prefab("DragonBulletTeXiao", typeof(DragonBulletTeXiao)), 4, 4, true);
        // Foam and Iron are the only bodies in either scene with gravity 1; every other Body call
        // passes 0.
        Body(Box(Prefab("Foam", typeof(Foam)), 1, 1, true), 1);
        Body(Box(Prefab("Hand", typeof(HandMan)), 3, 1, true), 0);
        Prefab("HandMessage", typeof(SpriteRenderer), typeof(HandMessage));
        Body(Box(Prefab("Iron", typeof(Iron)), 0.6f, 0.6f, true), 1);
        Box(Prefab("MagicAttack", typeof(MagicAttack)), 1, 1, true);
        Box(Prefab("MouseAttack", typeof(MouseAttack)), 1, 1, true);
        Body(Box(Prefab("DemonAttack", typeof(DemonAttack)), 1, 2, true), 0);
        Box(Food(Prefab("Apple", typeof(Animator), typeof(AudioSource), typeof(Apple)), foodType.Apple), 1, 1, true);
        Box(Prefab("Tumbler", typeof(Tumbler)), 1.5f, 1.5f, true);
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        // Registered with Resources under "Prefabs/" + name and returned so the helpers can add to
        // it.
        var go = Make(name, 0, 0, components);
        Resources.Register("Prefabs/" + name, go);
        return go;
    }

    static GameObject Make(string path, float x = 0, float y = 0, params Type[] components) => Make(path, x, y, false, components);

    static GameObject UI(string path, params Type[] components) => Make(path, 0, 0, true, components);

    // Creates the last object of the path, and the ones before it that are missing.
    static GameObject Make(string path, float x, float y, bool rect, Type[] components)
    {
        // Example: "Canvas/Hp/HpText" cuts at the last slash, finds or recursively makes
        // "Canvas/Hp", and names the new object "HpText"; with no slash cut is -1, so there is no
        // parent and the whole path is the name.
        int cut = path.LastIndexOf('/');
        var parent = cut < 0 ? null : (GameObject.Find(path.Substring(0, cut)) ?? Make(path.Substring(0, cut), 0, 0, rect, new Type[0]));
        var go = new GameObject(path.Substring(cut + 1), rect ? new[] { typeof(RectTransform) } : new Type[0]);
        // Parenting comes before localPosition, so x and y act as an offset from the parent.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Body(GameObject go, float gravity)
    {
        go.AddComponent<Rigidbody2D>().gravityScale = gravity;
        return go;
    }

    static GameObject Food(GameObject go, foodType kind)
    {
        go.tag = "Food";
        go.AddComponent<FoodType>().foodTypeSelect = kind;
        return go;
    }

    // Ripening food on the strip, with what it looks up: its collider, Animator, AudioSource and
    // TimeCanvas/Time bar.
    static void Grows(string path, float x, Type script, foodType kind)
    {
        // Always at y = 10 on the strip; its time bar sits 1 above.
        Box(Food(Make(path, x, 10, typeof(Animator), typeof(AudioSource), script), kind), 1, 1, true);
        Make(path + "/TimeCanvas/Time", 0, 1, typeof(Image));
    }

    static void Clip(GameObject go, int state, float length, string function, params (float time, int arg)[] events)
    {
        // Every event of one clip calls the same function; they differ only in time and int
        // argument.
        var clip = new AnimationClip { length = length, events = new AnimationEvent[events.Length] };
        for (int i = 0; i < events.Length; i++)
            clip.events[i] = new AnimationEvent { time = events[i].time, functionName = function, intParameter = events[i].arg };
        // Needs an Animator on go; clips is a dictionary by state, so a second Clip for one state
        // replaces the first.
        go.GetComponent<Animator>().clips[state] = clip;
    }
}
