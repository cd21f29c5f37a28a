/*
 * Plays one quick race through the shared game helpers, then checks the win text, the first stored
 * result's completion flag, and the coin count after Continue.
 */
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
        Assert.True(DataController.Instance.GetResult()[0]._iscomplete);
        Tap("Continue");
        Assert.Equal("20600", Text("Coins"));
    }
}
