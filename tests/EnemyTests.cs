/*
 * Checks the main scene's enemies one at a time, each test restarting the scene with seed 1,
 * putting the player at a spot with Place and stepping frames through Until, which tests its
 * condition before each of seconds × 60 frames, or Spawns, which returns the x of each new object
 * of a name. Several tests first run "key I", after which Hp reads 10, so one 2-point hit shows as
 * Hp == 8. State reads the Animator's "State" integer of the named object.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AkdoStrikesFromTwoBelowThePlayerOnItsLine()
    {
        Game.MainScene();
        Game.Run("key I");
        Game.Place(140);
        Assert.True(Game.Until(() => Game.Find("AkdoAttack") != null, 2));
        // The player stands at the default y of 10, so a strike at y 8 is the "two below" of the
        // test's name.
        Assert.Equal(8, Game.At("AkdoAttack").y);
        Assert.True(Game.Find("Akdo").GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Until(() => Game.Hp == 8, 1));
        // The strike object then removes itself within 1.5 s.
        Assert.True(Game.Until(() => Game.Find("AkdoAttack") == null, 1.5f));
    }

    [Fact]
    public void AkdoStrikesTwiceAsOftenOnceTheFruitIsEatenAndEveryStrikeHurts()
    {
        Game.MainScene();
        Game.Place(140);
        // Before the fruit is eaten, 3.45 s (207 frames) at x 140 hold two strikes.
        Assert.Equal(2, Game.Spawns("AkdoAttack", 3.45f).Count);
        Game.Run("key I");
        // The eat at x 114 is what the name calls eating the fruit; the wait lets it finish before
        // the player returns to 140.
        Game.Place(114);
        Game.Run("eat", "wait 1");
        Game.Place(140);
        Game.Run("wait 0.05");
        float hp = Game.Hp;
        // Four strikes in 3.2 s (192 frames), against two in a longer 3.45 s before, show the
        // doubled rate; four hits at 2 each make the 8 that Hp must lose.
        Assert.Equal(4, Game.Spawns("AkdoAttack", 3.2f).Count);
        Assert.True(Game.Until(() => Game.Hp == hp - 8, 0.5f));
    }

    [Fact]
    public void TheBarbarianAttacksOnceThePlayerHasEatenItsKid()
    {
        Game.MainScene();
        Game.Run("key I");
        Game.Place(Game.At("Barbarian_Kid").x);
        Game.Run("eat", "wait 0.5");
        Assert.Equal(0, Game.Count("Barbarian_Kid"));
        // Hp is still 10 after the meal, so the 8 below comes from the adult's blow.
        Assert.Equal(10, Game.Hp);
        // State 3 is the attack that starts within 3 s of losing the kid; the adult falls back to
        // 0 within a second of the hit.
        Assert.True(Game.Until(() => Game.State("Barbarian") == 3, 3));
        Assert.True(Game.Until(() => Game.Hp == 8, 1));
        Assert.True(Game.Until(() => Game.State("Barbarian") == 0, 1));
        // Out of its sight for 5 s it cools down for 5 s, then hunts again.
        Game.Place(100);
        // 11 s away is more than the 5 s out of sight plus the 5 s of cooling down, so putting the
        // player 3 units from the adult must start a new attack.
        Game.Run("wait 11");
        Game.Place(Game.At("Barbarian").x + 3);
        Assert.True(Game.Until(() => Game.State("Barbarian") == 3, 3));
    }

    [Fact]
    public void TheBarbariansMeasureDistancesAcrossXZero()
    {
        Game.MainScene();
        Game.Run("key I");
        // The kid goes to the adult's x mirrored through zero: equal |x| but 2·x apart, so only a
        // signed difference shows the adult as far and puts the kid in state 1.
        Game.Find("Barbarian_Kid").transform.position = new Vector3(-Game.At("Barbarian").x, 10);
        Game.Run("wait 0.05");
        Assert.Equal(1, Game.State("Barbarian_Kid"));
        // Adult at 3 and player at -3 are 6 apart across zero, and the hit must still land within
        // 3 s.
        Game.Find("Barbarian").transform.position = new Vector3(3, 10);
        Game.Place(-3);
        Assert.True(Game.Until(() => Game.Hp == 8, 3));
    }

    [Fact]
    public void TheKidFollowsTheAdultAndANewOneIsBornWithTheFoodReset()
    {
        Game.MainScene();
        Assert.Equal(new Vector3(199, 10, 0), Game.At("Barbarian_Kid"));
        // Up to 20 s for the adult to wander more than 4 from its kid; one frame later the kid is
        // in state 1, following.
        Assert.True(Game.Until(() => Mathf.Abs(Game.At("Barbarian").x - Game.At("Barbarian_Kid").x) > 4, 20));
        Game.Run("wait 0.0167");
        Assert.Equal(1, Game.State("Barbarian_Kid"));
        // State 0 returns once the kid has closed to between 1.5 and 2.2 of the adult.
        Assert.True(Game.Until(() => Game.State("Barbarian_Kid") == 0, 5));
        Assert.InRange(Mathf.Abs(Game.At("Barbarian").x - Game.At("Barbarian_Kid").x), 1.5f, 2.2f);
        Game.Place(Game.At("Barbarian_Kid").x);
        Game.Run("eat", "wait 0.5", "key I", "key I", "wait 1.2");
        Assert.Equal(1, Game.Count("Barbarian_Kid"));
    }

    [Fact]
    public void TheDragonWakesChasesAndSetsTheBuildingOnFireUntilThePlayerLeaves()
    {
        Game.MainScene();
        Game.Run("key I");
        Game.Place(250);
        // At x 250 a LookMessage must appear within the first 2 s, and state 2 within 6 s more.
        Assert.NotEmpty(Game.Spawns("LookMessage", 2));
        Assert.True(Game.Until(() => Game.State("Dragon") == 2, 6));
        // The dragon's fire effect appears and hurts for 2, and by then the dragon has moved from
        // x 260 toward the player.
        Assert.True(Game.Until(() => Game.Find("DragonBulletTeXiao") != null, 4));
        Assert.True(Game.Until(() => Game.Hp == 8, 1));
        Assert.True(Game.At("Dragon").x < 260);
        Game.Place(228);
        // At x 228 the player has left; the dragon must be back in state 0 within 0.3 of x 260.
        Assert.True(Game.Until(() => Game.State("Dragon") == 0 && Mathf.Abs(Game.At("Dragon").x - 260) <= 0.3f, 2));
    }

    [Fact]
    public void TheDragonWalksBackToItsNestFromAcrossXZero()
    {
        Game.MainScene();
        Game.Place(250);
        Assert.True(Game.Until(() => Game.State("Dragon") == 2, 6));
        // The dragon is moved to -260, the nest x mirrored; it must stay in state 2 and walk
        // toward larger x, back toward +260, not settle where |x| matches.
        Game.Find("Dragon").transform.position = new Vector3(-260, 12);
        Game.Place(228);
        Game.Run("wait 0.5");
        Assert.Equal(2, Game.State("Dragon"));
        Assert.True(Game.At("Dragon").x > -260);
    }

    [Fact]
    public void TheHandRisesWhereItsWarningWasAndEatsTheFlowerWithThePlayer()
    {
        Game.MainScene();
        Game.Place(310);
        // 2.6 s is 156 frames, room for exactly one warning.
        var warning = Game.Spawns("HandMessage", 2.6f);
        Assert.Single(warning);
        // The warning's x is one of three points 1.5 apart, centred on the player at 310.
        Assert.Contains(warning[0], new[] { 308.5f, 310, 311.5f });
        // The hand rises within 1.5 s at the very x of the warning.
        Assert.Equal(warning, Game.Spawns("Hand", 1.5f));
        Assert.True(Game.Until(() => Game.Fill("FlowerBase/Flower2") < 0.01f, 1.5f));
    }

    [Fact]
    public void TheHandNeverUsesTheSamePointTwiceInARow()
    {
        Game.MainScene();
        Game.Place(310);
        // 25 s is 1500 frames, enough for at least nine warnings; each must differ from the one
        // before, though a point may come back later.
        var points = Game.Spawns("HandMessage", 25);
        Assert.True(points.Count >= 9);
        for (int i = 1; i < points.Count; i++) Assert.NotEqual(points[i - 1], points[i]);
    }

    [Fact]
    public void TheMouseWakesWarnsWithAttacksAndSleepsOnceThePlayerLeaves()
    {
        Game.MainScene();
        Game.Run("key I");
        Game.Place(352);
        // State 1 within 6 s marks the mouse awake at x 352.
        Assert.True(Game.Until(() => Game.State("Mouse") == 1, 6));
        // The Rat's y dropping from 10 to 2 is the attack; Hp must fall below 10 within 15 s while
        // the mouse stays awake.
        Assert.True(Game.Until(() => Game.At("Rat").y == 2, 2));
        Assert.True(Game.Until(() => Game.Hp < 10, 15));
        Assert.Equal(1, Game.State("Mouse"));
        // At x 330 the player has left; state 0 and the Rat back at y 10 follow.
        Game.Place(330);
        Assert.True(Game.Until(() => Game.State("Mouse") == 0, 2));
        Assert.True(Game.Until(() => Game.At("Rat").y == 10, 1));
    }

    [Fact]
    public void TheTreantsWhirlwindEatsTheFlowerOnItsWay()
    {
        Game.MainScene();
        Game.Place(440);
        Assert.True(Game.Until(() => Game.State("Treant") == 1, 6));
        Assert.True(Game.Until(() => Game.Find("DemonAttack") != null, 1));
        // The whirlwind starts at x 427, 13 left of the player at 440; Flower1 is still over 0.2
        // filled then, drops below 0.01 within 2 s, and the treant is back in state 0.
        Assert.Equal(427, Game.At("DemonAttack").x);
        Assert.True(Game.Fill("FlowerBase/Flower1") > 0.2f);
        Assert.True(Game.Until(() => Game.Fill("FlowerBase/Flower1") < 0.01f, 2));
        Assert.Equal(0, Game.State("Treant"));
    }
}
