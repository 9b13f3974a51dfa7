using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void MineStarts()
    {
        GameScene s = StartLevel("mine");
        Host.Run(5);
        Assert.Equal("mainPlayer", s.Player.name);
        Assert.Equal("WAVE 1 INCOMING DEFEAT 4 GROUPS", s.Label("ingamemessageLabel"));
    }
}
