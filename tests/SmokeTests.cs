using Xunit;

public class SmokeTests
{
    [Fact]
    public void MainMenuShowsTheTitle()
    {
        using TestScene scene = new TestScene();
        Assert.Contains("Cave of Coins", scene.Run("show"));
    }
}
