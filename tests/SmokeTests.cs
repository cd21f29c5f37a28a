using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void QuickRaceAtFullThrottleIsWon()
    {
        Start();
        BuyTruck();
        EnterRace(1);
        Drive(60);
        Assert.Equal("You Win", Text("Result"));
        Tap("Continue");
        Assert.Equal("20600", Text("Coins"));
    }
}
