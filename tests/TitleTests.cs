using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    [Fact]
    public void SevenClicksPageThroughTheExplainImagesThenLoadTheMainScene()
    {
        Host.Start(0);
        Assert.Contains("ExplainImage0", Host.Show());
        Assert.Contains("Title/Word", Host.Show());
        for (int i = 1; i <= 6; i++)
        {
            Host.Run("click");
            var screen = Host.Show();
            Assert.Contains("ExplainImage" + i, screen);
            Assert.DoesNotContain("ExplainImage" + (i - 1), screen);
            Assert.DoesNotContain("Title/Word", screen);
        }
        Host.Run("click");
        Assert.DoesNotContain("ExplainImage6", Host.Show());
        Host.Run("wait 0.4");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Contains("Rate: image -, fill 0.8", Host.Show());
        Host.Run("wait 0.2");
        Assert.Equal(1, Engine.sceneIndex);
        Host.Run("click");
        Assert.Equal(1, Engine.sceneIndex);
    }
}
