/*
 * Checks food ripening and the ripe-food messages in the main scene, reading ripeness from an
 * object's Animator "State" (1 when ripe) and its timer from the fill, 0 to 1, of its
 * TimeCanvas/Time image. The constants name the two SMS message slots and the apple tree's two
 * positions.
 */
using UnityEngine;
using Xunit;

public class FoodTests
{
    const string Sms1 = "Canvas/SMS_Notifier/SMS1", Sms2 = "Canvas/SMS_Notifier/SMS2";
    const string Spawn = "TreesBase/Trees/AppleSpawnPos", Pickup = "TreesBase/Trees/ApplePickupPos";

    [Fact]
    public void FlowersRipenInTwentySecondsWhileEggFruitAndRatStartRipe()
    {
        Game.MainScene();
        foreach (var food in new[] { "Egg", "Fruit", "Rat" })
        {
            Assert.Equal(1, Game.State(food));
            Assert.InRange(Game.Fill(food), 1, 1.01f);
        }
        // At 19.9 s a flower's fill is 19.9 / 20 ≈ 0.995 and it is still unripe; 0.2 s more passes
        // the 20 s mark and all three ripen.
        Game.Run("wait 19.9");
        Assert.Equal(0, Game.State("FlowerBase/Flower0"));
        Assert.InRange(Game.Fill("FlowerBase/Flower0"), 0.99f, 1);
        Game.Run("wait 0.2");
        for (int i = 0; i < 3; i++) Assert.Equal(1, Game.State("FlowerBase/Flower" + i));
    }

    [Fact]
    public void TheTreeGrowsAnAppleThatRipensAndDropsToThePickupPoint()
    {
        Game.MainScene();
        // At 12.9 s the tree's fill is near 1 and no apple exists yet; 0.2 s later one hangs at
        // (88, 13, 0).
        Game.Run("wait 12.9");
        Assert.InRange(Game.Fill("TreesBase/Trees"), 0.98f, 1);
        Assert.Equal(0, Game.Count("Apple"));
        Game.Run("wait 0.2");
        Assert.Equal(new Vector3(88, 13, 0), Game.At(Spawn + "/Apple"));
        // After 9.8 s more the apple is still unripe and the tree's fill is back at 0; within 0.6
        // s it falls, ripe, to the pickup point, and the tree starts filling again.
        Game.Run("wait 9.8");
        Assert.Equal(0, Game.Fill("TreesBase/Trees"));
        Assert.Equal(0, Game.State(Spawn + "/Apple"));
        Assert.True(Game.Until(() => Game.Find(Pickup + "/Apple") != null, 0.6f));
        Assert.Equal(1, Game.State(Pickup + "/Apple"));
        Game.Run("wait 1");
        Assert.True(Game.Fill("TreesBase/Trees") > 0);
    }

    [Fact]
    public void ARipeAppleWaitsAboveWhileAnotherLiesAtThePickupPoint()
    {
        Game.MainScene();
        // By 48 s one apple lies at the pickup point and a second ripe one stays at the spawn
        // point.
        Game.Run("wait 48");
        Assert.NotNull(Game.Find(Pickup + "/Apple"));
        Assert.Equal(1, Game.State(Spawn + "/Apple"));
        Assert.Equal(new Vector3(88, 13, 0), Game.At(Spawn + "/Apple"));
        Game.Place(88);
        // Eating at x 88 takes the hanging apple.
        Game.Run("eat", "wait 0.5");
        Assert.Null(Game.Find(Spawn + "/Apple"));
    }

    [Fact]
    public void RipeFoodAndANewbornKidAnnounceThemselves()
    {
        Game.MainScene();
        Assert.True(Game.Until(() => Game.Shown(Sms1) == "Sprites/FoodMature/FM_Barbarian_Kid", 0.1f));
        // The kid's message, on from the start, is gone by 19.8 s; the flowers, ripe at 20 s, show
        // next and the apple about 3 s later.
        Game.Run("wait 19.8");
        Assert.Null(Game.Shown(Sms1));
        Game.Run("wait 0.3");
        Assert.Equal("Sprites/FoodMature/FM_Flower", Game.Shown(Sms1));
        Game.Run("wait 3");
        Assert.Equal("Sprites/FoodMature/FM_Apple", Game.Shown(Sms1));
    }

    // The kid's message shows from the start; the eaten egg ripens again with the won wave's food
    // reset and takes the second slot. Each slot hides after its own 2 s of running time: the tip's
    // pause aside, and without restarting the other's.
    [Fact]
    public void ASecondMessageTakesTheFreeSlotAndEachHidesAfterTwoRunningSeconds()
    {
        Game.MainScene();
        Assert.True(Game.Until(() => Game.Shown(Sms1) != null, 0.1f));
        Game.WalkTo(107);
        Game.Run("eat", "wait 0.5", "key I");
        Assert.True(Game.Until(() => Game.Shown(Sms2) != null, 1.5f));
        Assert.Equal("Sprites/FoodMature/FM_Egg", Game.Shown(Sms2));
        // Frames count from when the egg message is first seen: it must hide after 119 to 122
        // frames, its 2 s at 60 frames a second, while the kid's message, shown earlier, hides
        // within 40.
        int frames = 0, firstHidden = -1;
        for (; Game.Shown(Sms2) != null && frames < 200; frames++)
        {
            if (firstHidden < 0 && Game.Shown(Sms1) == null) firstHidden = frames;
            Engine.Frame();
        }
        Assert.InRange(firstHidden, 1, 40);
        Assert.InRange(frames, 119, 122);
    }
}
