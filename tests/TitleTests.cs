/*
 * Checks the title screen flow. Scene 0 first shows the first explain image and the Word element.
 * Six clicks each show the next image, hide the previous one and remove Word. A final click, wait
 * and click then shows a load bar partly filled, and the scene index moves from 0 to 1 over the
 * next two short waits.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    [Fact]
    public void SevenClicksPageThroughTheExplainImagesThenLoadTheMainScene()
    {
        Host.Start(0);
        Assert.Equal("-", Game.Shown("Title/ExplainImageBase/ExplainImage0"));
        Assert.Equal("-", Game.Shown("Title/Word"));
        Assert.Null(Game.Find("Title/SceneLoad"));
        for (int i = 1; i <= 6; i++)
        {
            Game.Run("click");
            Assert.Equal("-", Game.Shown("Title/ExplainImageBase/ExplainImage" + i));
            Assert.Null(Game.Shown("Title/ExplainImageBase/ExplainImage" + (i - 1)));
            Assert.Null(Game.Find("Title/Word"));
        }
        Game.Run("click", "wait 0.3", "click");
        Assert.Null(Game.Shown("Title/ExplainImageBase/ExplainImage6"));
        // The bar's fill must sit between 0.63 and 0.7, just before the scene index changes.
        Assert.InRange(Game.Find("Title/SceneLoad/RateBG/Rate").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.63f, 0.7f);
        Game.Run("wait 0.1");
        Assert.Equal(0, Engine.sceneIndex);
        Game.Run("wait 0.1");
        Assert.Equal(1, Engine.sceneIndex);
    }
}
