using Xunit;

public class MenuTests
{
    [Fact]
    public void IntroLoadsTheMainMenu()
    {
        Harness.Start();
        Harness.Wait(1);
        Assert.Equal(1, UnityEngine.Application.loadedLevel);
        Harness.NoErrors();
    }
}
