/*
 * Runs the whole program through Program.Main and checks its console output: with first argument 1
 * it plays fx and mouse_die and wins with 110 coins; with 0 nothing is won.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Start_WalksCollectsEatsAndWinsMissionOne()
    {
        Program.Main(new[] { "1", "8" });
        string run = Printed();
        Assert.Contains("sound: fx", run);
        Assert.Contains("sound: mouse_die", run);
        Assert.Contains("coins:110 mission won", run);
    }

    [Fact]
    public void Start_FreePlayHasNoMissionToWin()
    {
        Program.Main(new[] { "0", "8" });
        string run = Printed();
        Assert.Contains("sound: mouse_die", run);
        Assert.DoesNotContain("won", run);
    }
}
