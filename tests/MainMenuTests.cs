using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void StartShowsLoadingThenStartsAds()
    {
        var game = new Session();
        Assert.Contains("[scene] 0 MainMenu", game.Output);
        Assert.Contains("[analytics] MainMenuScene", game.Output);
        Assert.Contains("[analytics] AdRequested_Scene_0", game.Output);
        game.Do("wait 1.5");
        Assert.Equal(0.5f, Session.Get("Bar").transform.localScale.x, 1);
        Assert.True(Session.Shown("Loading"));
        var after = game.Do("wait 1.6");
        Assert.False(Session.Shown("Loading"));
        Assert.Contains("[ads] banner banner-id loaded", game.Output);
    }
}
