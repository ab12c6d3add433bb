/*
 * TipShows polls Canvas/Tip for the sprite Sprites/Tip/SpecialTip followed by the index; each test
 * puts the player at y 100 at or near a spot at x 100, 200, 300, 400 or 500 and waits for its tip,
 * sound or effect.
 */
using UnityEngine;
using Xunit;

// The hazards of the five special spots, with the player put there directly.
public class HazardTests
{
    static bool TipShows(int index, float seconds) =>
        Game.Until(() => Game.Shown(Game.Tip) == "Sprites/Tip/SpecialTip" + index, seconds);

    [Fact]
    public void FoamThrownUpAtTheSpotShowsTipOne()
    {
        Game.MainScene();
        Game.Place(100, 100);
        Assert.True(TipShows(1, 0.4f));
        Assert.True(Game.Find("FoamBase").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void IronAttackSwingsThroughTheSpotAndShowsTipTwoOncePerTwentySeconds()
    {
        Game.MainScene();
        Game.Place(200, 100);
        // The swing counts once IronAttack rises above y 97, close to the player's 100.
        Assert.True(Game.Until(() => Game.At("IronAttack").y > 97, 2));
        Assert.True(TipShows(2, 0.5f));
        // Put back 1.2 s later, the player must not see tip two again within 4 s, as it shows only
        // once per 20 s.
        Game.Run("wait 1.2");
        Game.Place(200, 100);
        Assert.False(TipShows(2, 4));
    }

    [Fact]
    public void AnIronThatTouchesThePlayerSticksAndPinsHim()
    {
        Game.MainScene();
        Game.Place(210, 100);
        // Once an Iron is a child of the player, 0.3 s of full left stick must leave x unchanged.
        Assert.True(Game.Until(() => Game.Find("Player/Iron") != null, 5));
        float x = Game.X;
        Game.Run("stick -1", "wait 0.3");
        Assert.Equal(x, Game.X);
    }

    [Fact]
    public void OnlyThePlayerWhoMovesDrawsTheMagicCopiesAndTheRealOneShowsTipThree()
    {
        Game.MainScene();
        Game.Place(300, 100);
        // Standing still for 2 s draws no copies; 0.1 s of movement brings all four within 2.5 s.
        Assert.Empty(Game.Spawns("MagicAttack", 2));
        Game.Run("stick 1", "wait 0.1", "stick 0");
        Assert.True(Game.Until(() => Game.Count("MagicAttack") == 4, 2.5f));
        Assert.True(TipShows(3, 2));
    }

    [Fact]
    public void ATumblerThatLandsOnThePlayerShowsTipFive()
    {
        Game.MainScene();
        Game.Place(400, 100);
        Assert.True(Game.Until(() => Game.Find("Tumbler") != null, 1));
        Assert.True(Game.Find("TumblerBase").GetComponent<AudioSource>().isPlaying);
        // Up to 30 s for a tumbler to land on the player.
        Assert.True(TipShows(5, 30));
    }

    [Fact]
    public void LeavingTheWeaselsLineGivesItBothSendsAgain()
    {
        Game.MainScene();
        Game.Place(500, 100);
        Game.Run("stick 1");
        // One send: the stick carries the player past 501, then the weasel sends him back below
        // 500.5.
        Assert.True(Game.Until(() => Game.X > 501, 1));
        Assert.True(Game.Until(() => Game.X < 500.5f, 2));
        // Stepping to 470 leaves the weasel's line, so both sends happen again on return.
        Game.Place(470, 100);
        Game.Place(500, 100);
        for (int send = 0; send < 2; send++)
        {
            Assert.True(Game.Until(() => Game.X > 501, 1));
            Assert.True(Game.Until(() => Game.X < 500.5f, 2));
        }
        Assert.True(TipShows(4, 2));
    }
}
