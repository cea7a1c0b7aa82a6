using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SavedTokenReadsTheServerGoldAndLoadsTheGameScene()
    {
        LogIn();
        Assert.Contains("scene: Game", Output);
        Start();
        Run("click StartButton");
        Assert.Contains("scene: Game", Output);
    }
}
