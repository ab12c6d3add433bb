/*
 * Checks the player's movement, eating, Hp panel, tip button, area names and camera in the main
 * scene, where the player starts at x 100. "stick" sets the horizontal input and "wait" runs that
 * many seconds; WalkTo repeats "stick ±1" with 1/60 s waits until within 0.1 of the target.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void TheStickMovesThePlayerAtSevenUnitsASecondFacingTheWayOfTravel()
    {
        Game.MainScene();
        Game.Run("stick 1", "wait 1");
        // At 7 units a second, 1 s from x 100 ends near 107.
        Assert.InRange(Game.X, 106.8f, 107.1f);
        Assert.Equal(1, Game.State("Player"));
        Assert.True(Game.Find("Player").transform.right.x > 0);
        Game.Run("stick -1", "wait 0.5");
        Assert.True(Game.Find("Player").transform.right.x < 0);
        // A stick of 0.05 counts as none: once it settles, x stays put and the state is back to 0.
        Game.Run("stick 0.05", "wait 0.05");
        float x = Game.X;
        Game.Run("wait 0.5");
        Assert.Equal(x, Game.X);
        Assert.Equal(0, Game.State("Player"));
    }

    [Fact]
    public void EatingTheRipeEggCostsTheSpitAndGivesEight()
    {
        Game.MainScene();
        Game.Run("key I", "wait 0.1");
        Game.WalkTo(107);
        Game.Run("eat");
        // State 3 is eating, and it pins the player: 0.4 s of left stick must leave x unchanged.
        Assert.Equal(3, Game.State("Player"));
        float x = Game.X;
        Game.Run("stick -1", "wait 0.4");
        Assert.Equal(x, Game.X);
        Game.Run("stick 0", "wait 0.6");
        // A second after the eat Hp is 10 − 5 for the spit + 8 for the egg = 13, the egg is unripe
        // again and the spat star lies just right of it.
        Assert.Equal(13, Game.Hp);
        Assert.Equal(0, Game.State("Egg"));
        Assert.Equal(0, Game.State("Player"));
        Assert.InRange(Game.At("Star").x, 108.1f, 108.4f);
    }

    [Fact]
    public void UnripeFoodIsLeftWhileASpatStarIsEatenBack()
    {
        Game.MainScene();
        Game.Run("key I", "wait 0.1");
        Game.WalkTo(94);
        Game.Run("eat", "wait 1");
        // The food at 94 is unripe, so only the spit's 5 is lost: 10 − 5 = 5.
        Assert.Equal(5, Game.Hp);
        float star = Game.At("Star").x;
        Game.WalkTo(star);
        Game.Run("eat", "wait 1");
        // Eating the star leaves Hp at 5 and still one star, now at another x.
        Assert.Equal(5, Game.Hp);
        Assert.Equal(1, Game.Count("Star"));
        Assert.NotEqual(star, Game.At("Star").x);
    }

    [Fact]
    public void TheHpPanelEasesToAGainAndDropsAtOnceToZero()
    {
        Game.MainScene();
        Game.Run("key I", "wait 0.0167");
        Assert.Equal("4", Game.Text(Game.HpText));
        Game.Run("wait 0.1");
        Assert.Equal("10", Game.Text(Game.HpText));
        Assert.Equal("15", Game.Text("Canvas/Hp/HpBackground/HpMaxText"));
        Assert.Equal(10f / 15, Game.Find("Canvas/Hp/HpBackground/HpValue").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.NotNull(Game.Find("Player/PlayerEatTeXiao"));
        Game.Run("key U", "wait 0.0167");
        // key U drops text and bar to 0 within a single frame.
        Assert.Equal("0", Game.Text(Game.HpText));
        Assert.Equal(0, Game.Find("Canvas/Hp/HpBackground/HpValue").GetComponent<UnityEngine.UI.Image>().fillAmount);
    }

    [Fact]
    public void HpStopsAtTheTargetAndOnlyOtherHurtsThanTheSpitSound()
    {
        Game.MainScene();
        var sound = Game.Find("PlayerManage").GetComponent<AudioSource>();
        Game.Run("key I", "wait 0.1");
        Game.WalkTo(107);
        Game.Run("eat", "wait 0.2");
        // The spit shows the hurt effect but must not play the hurt sound.
        Assert.NotNull(Game.Find("Player/PlayerHurtTeXiao"));
        Assert.False(sound.isPlaying);
        Game.Run("wait 0.8");
        Game.Run("key U", "wait 0.1");
        // From 13, key U gives 3, and this hurt does play the sound.
        Assert.Equal(3, Game.Hp);
        Assert.True(sound.isPlaying);
        Assert.Equal("Sound/playerHurt", sound.clip.name);
        Game.Run("key I", "key I", "wait 0.1");
        Assert.Equal(15, Game.Hp);
    }

    [Fact]
    public void TheTipButtonShowsTheAreaTipAndStopsTimeUntilPressedAgain()
    {
        Game.MainScene();
        Game.Run("tip");
        Assert.Equal("Sprites/Tip/TipP1", Game.Shown("Canvas/TipButton/TipImage"));
        // With the time scale at 0, two seconds of stick move nothing and the countdown holds at
        // 60; after closing the tip, 2 s take it to 58.
        Assert.Equal(0, Time.timeScale);
        Game.Run("stick 1", "wait 2");
        Assert.Equal("60", Game.Text(Game.PassTime));
        Assert.Equal(100, Game.X);
        Game.Run("stick 0", "tip");
        Assert.Null(Game.Shown("Canvas/TipButton/TipImage"));
        Assert.Equal(1, Time.timeScale);
        Game.Run("wait 2");
        Assert.Equal("58", Game.Text(Game.PassTime));
    }

    [Fact]
    public void StandingOnAnAreaShowsItsNameAndMakesItTheTipsArea()
    {
        Game.MainScene();
        Assert.Equal("Sprites/PassName/P2", Game.Shown("Canvas/PassName"));
        Game.WalkTo(130);
        // The area name changes from P2 to P3 by x 130, and the tip then opened is TipP2.
        Assert.Equal("Sprites/PassName/P3", Game.Shown("Canvas/PassName"));
        Game.Run("tip");
        Assert.Equal("Sprites/Tip/TipP2", Game.Shown("Canvas/TipButton/TipImage"));
    }

    [Fact]
    public void TheCameraFollowsThePlayerAndShakesWhenANewWaveStarts()
    {
        Game.MainScene();
        Game.Run("stick 1", "wait 0.5", "stick 0", "wait 0.1");
        // The camera keeps the player's x, with y 12 and z −10.
        Assert.Equal(new Vector3(Game.X, 12, -10), Game.At("Main Camera"));
        Game.Run("key I", "key I");
        // After the new wave the shake lifts y above 12.01 within 2 s and swings below 11.99; the
        // camera then settles at x 100, not near the 103.5 the walk reached (0.5 s at 7 a second).
        Assert.True(Game.Until(() => Game.At("Main Camera").y > 12.01f, 2));
        Assert.True(Game.Until(() => Game.At("Main Camera").y < 11.99f, 0.2f));
        Assert.True(Game.Until(() => Game.At("Main Camera") == new Vector3(100, 12, -10), 0.4f));
    }
}
