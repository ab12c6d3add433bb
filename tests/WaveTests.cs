/*
 * Plays waves of the main scene with scripted keys, waits and stick moves, then reads on-screen
 * texts, shown sprites, object states and Time.timeScale. The tests cover the 60-second clock, the
 * score target, winning or losing a wave and the success screen after five wins. They also cover
 * the demon's warning at the twenty-second mark and the special teleport spots with their hazard
 * tips.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WaveTests
{
    /// <summary>
    /// Path of the target score text, which reads 15 in wave 1 and 18 in wave 2.
    /// </summary>
    const string NeedScore = "Demon/DemonTimeCanvas/Score/NeedScore";

    [Fact]
    public void TheClockCountsDownFromSixtyBesideTheWaveAndItsScore()
    {
        Game.MainScene();
        Assert.Equal("60", Game.Text(Game.PassTime));
        Assert.Equal("1", Game.Text(Game.PassCount));
        Assert.Equal("15", Game.Text(NeedScore));
        Game.Run("key I", "wait 10");
        Assert.Equal("50", Game.Text(Game.PassTime));
        Assert.Equal("10", Game.Text("Demon/DemonTimeCanvas/Score/CurrentScore"));
    }

    [Fact]
    public void ReachingTheTargetWinsTheWaveAndSetsUpTheNext()
    {
        Game.MainScene();
        Game.WalkTo(107);
        // After a win, the tip is shown and time is paused for about a second. The next wave then
        // starts with the clock back at 60, Hp 0 and the player at (100, 10, 0).
        Game.Run("eat", "wait 1", "key P", "key I", "wait 0.1");
        Assert.Equal("Sprites/Tip/SpecialTip0", Game.Shown(Game.Tip));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("2", Game.Text(Game.PassCount));
        Game.Run("wait 1.1");
        Assert.Null(Game.Shown(Game.Tip));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("60", Game.Text(Game.PassTime));
        Assert.Equal("18", Game.Text(NeedScore));
        Assert.Equal(0, Game.Hp);
        Assert.Equal(new Vector3(100, 10, 0), Game.At("Player"));
        Assert.Equal(1, Game.State("GameCourse"));
        Assert.Equal("2", Game.Text("TransmitLord/Canvas/Image/Text"));
        Assert.Equal(1, Game.State("Egg"));
    }

    [Fact]
    public void TheClockRunningOutBelowTheTargetEndsTheGameAndSpaceReplaysTheWave()
    {
        Game.MainScene();
        // Three O presses and 6.1 seconds leave the player above y 50. Stepping left and pressing
        // O four more times then ends the wave below the target.
        Game.Run("key O", "key O", "key O", "wait 6.1");
        Assert.True(Game.At("Player").y > 50);
        Game.Run("stick -1", "wait 0.3", "stick 0", "key O", "key O", "key O", "key O", "wait 0.1");
        Assert.Equal("Sprites/GameStatus/GameOver_Fail", Game.Shown("Canvas/GameOver"));
        Assert.Null(Game.Find("Canvas/TipButton"));
        Assert.NotNull(Game.Find("Canvas/GameOver/GameOverButton"));
        Assert.Equal(0, Time.timeScale);
        Game.Run("key Space");
        Assert.Null(Game.Shown("Canvas/GameOver"));
        Assert.Null(Game.Find("Canvas/GameOver/GameOverButton"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("1", Game.Text(Game.PassCount));
        Assert.Equal("60", Game.Text(Game.PassTime));
    }

    [Fact]
    public void WinningTheFifthWaveShowsSuccessAndRestartReloadsTheScene()
    {
        Game.MainScene();
        foreach (int presses in new[] { 2, 2, 3, 3, 4 })
        {
            for (int i = 0; i < presses; i++) Game.Run("key I");
            Game.Run("wait 1.2");
        }
        Assert.Equal("Sprites/GameStatus/GameOver_Succ", Game.Shown("Canvas/GameOver"));
        var player = Game.Find("Player");
        Game.Run("restart");
        // A different Player object after restart shows that the scene was reloaded.
        Assert.NotSame(player, Game.Find("Player"));
        Game.Run("wait 0.1");
        Assert.Equal("1", Game.Text(Game.PassCount));
        Assert.Equal("15", Game.Text(NeedScore));
    }

    [Fact]
    public void TheDemonWarnsAtTwentySecondsWhenTheScoreIsUnderAThird()
    {
        Game.MainScene();
        // With the score under a third of 15, the demon state turns to 1 with its audio playing
        // and falls back to 0 a second later.
        Game.Run("key O", "key O", "wait 4.1");
        Assert.Equal(1, Game.State("Demon"));
        Assert.True(Game.Find("Demon").GetComponent<AudioSource>().isPlaying);
        Game.Run("wait 1");
        Assert.Equal(0, Game.State("Demon"));
    }

    [Fact]
    public void AThirdOfTheTargetAtTwentySecondsKeepsTheDemonQuiet()
    {
        Game.MainScene();
        Game.Run("key I", "key O", "key O", "wait 4.1");
        Assert.Equal(0, Game.State("Demon"));
        Assert.False(Game.Find("Demon").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ThirtySecondsInThePlayerIsSentToASpecialSpotAndTransmitSpecialBringsHimBack()
    {
        Game.MainScene();
        // At 30.1 seconds the player is at y 100. Three seconds later the clock still shows 30, so
        // it is held there. Stepping left returns him to y 10 near x 100 with Hp 10, and the clock
        // then resumes.
        Game.Run("wait 30.1");
        var spot = Game.At("Player");
        Assert.Equal(100, spot.y);
        Game.Run("wait 3");
        Assert.Equal("30", Game.Text(Game.PassTime));
        Game.Run("stick -1", "wait 0.2", "stick 0", "wait 0.1");
        Assert.Equal(10, Game.At("Player").y);
        Assert.InRange(Game.X, 99, 100);
        Assert.Equal(10, Game.Hp);
        Game.Run("wait 1");
        Assert.Equal("29", Game.Text(Game.PassTime));
    }

    // Each lost wave is replayed; its special teleport goes to a spot not used yet, whose hazard
    // shows its tip and sends the player back.
    [Fact]
    public void EachHazardShowsItsTipAndTheFiveSpotsAreEachUsedOnce()
    {
        Game.MainScene();
        var used = new HashSet<int>();
        for (int round = 0; round < 5; round++)
        {
            Game.Run("key O", "key O", "key O", "wait 6.1");
            // Integer division maps x to a spot number, for example x 250 gives 2 + 8 = spot 10.
            // The set rejects a spot that was already used.
            int spot = (int)Game.X / 100 + 8;
            Assert.True(used.Add(spot));
            // Spots 11 and 13 need the stick pushed right, briefly for 11 and held for 13, before
            // their tip appears.
            if (spot == 11) Game.Run("stick 1", "wait 0.2", "stick 0");
            if (spot == 13) Game.Run("stick 1");
            Assert.True(Game.Until(() => Game.Shown(Game.Tip) != null, 60));
            Game.Run("stick 0");
            // Spot minus 9 indexes the tip table, so spot 12 reads index 3 and expects
            // SpecialTip5.
            Assert.Equal("Sprites/Tip/SpecialTip" + new[] { 1, 2, 3, 5, 4 }[spot - 9], Game.Shown(Game.Tip));
            Game.Run("wait 1.1");
            Assert.Equal(10, Game.At("Player").y);
            // Four O presses lose the wave and Space replays it, so the next round begins fresh.
            Game.Run("key O", "key O", "key O", "key O", "wait 0.1", "key Space");
        }
    }
}
