/*
 * Drives the main scene with scripted input and checks its teleports. Walking left lands the
 * player at x 70. The lord then moves him to one of four x positions and shows a ride count. Over
 * repeated rides, the same position never comes up twice in a row.
 */
using Xunit;

public class PortalTests
{
    /// <summary>
    /// Path of the text element these tests read as the lord's ride count.
    /// </summary>
    const string Count = "TransmitLord/Canvas/Image/Text";
    static readonly float[] LordPoints = { 123, 175, 228, 293 };

    [Fact]
    public void WalkingIntoTheTransmitSendsThePlayerToItsPoint()
    {
        Game.MainScene();
        Game.Run("stick -1");
        Assert.True(Game.Until(() => Game.X < 75, 3));
        Assert.Equal(70, Game.X, 1);
    }

    [Fact]
    public void TheLordSendsThePlayerOnToOneOfItsPoints()
    {
        Game.MainScene();
        Game.Run("stick -1");
        Assert.True(Game.Until(() => Game.X > 100, 6));
        Assert.Contains(Game.X, LordPoints);
        Game.Run("stick 0", "wait 0.1");
        Assert.Equal("1", Game.Text(Count));
    }

    [Fact]
    public void TheLordNeverRepeatsItsLastPointAndStopsAtZeroUntilKeyP()
    {
        Game.MainScene();
        float last = 0;
        // Each ride restarts at x 62. On ride 2 the player stays put with the count at 0 until key
        // P, and the rides then continue.
        for (int ride = 0; ride < 12; ride++)
        {
            Game.Place(62);
            if (ride == 2)
            {
                Game.Run("wait 0.5");
                Assert.Equal(62, Game.X);
                Assert.Equal("0", Game.Text(Count));
                Game.Run("key P");
            }
            Assert.True(Game.Until(() => Game.X > 100, 1));
            Assert.Contains(Game.X, LordPoints);
            Assert.NotEqual(last, Game.X);
            last = Game.X;
        }
        Game.Run("wait 0.1");
        // After twelve rides the count text is expected to read 90.
        Assert.Equal("90", Game.Text(Count));
    }
}
