using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void Job10_Coins()
    {
        Level l = Level.Build(1);
        l.Activate();
        l.player.transform.position = new Vector3(0, 0, 1.4f);
        Frames(2);
        Assert.Contains("sound: fx", Printed());
        Assert.Equal("10", l.control.coinsText.text);
        Assert.False(l.coin.gameObject.activeSelf);
        Assert.Equal(1, l.task.CurrentCoins);
        Frames(240, 1);
        Assert.True(l.coin.gameObject.activeSelf);
    }
}
