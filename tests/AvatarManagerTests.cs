using UnityEngine;
using Xunit;

public class AvatarManagerTests : GameTest
{
    [Fact]
    public void DefaultAvatarIsOwnedAndOthersMustBeBought()
    {
        AudioSource sound = Sfx();
        GameStateSingleton game = GameStateSingleton.Instance;

        Assert.Equal("kurczak", game.GetCurrentAvatar());
        Assert.True(game.IsAvatarBought("kurczak"));
        Assert.False(game.SetCurrentAvatar("fox"));
        Assert.Equal("kurczak", game.GetCurrentAvatar());

        game.BuyAvatar("fox");
        Assert.Equal("buy", sound.LastPlayed.name);
        Assert.True(game.SetCurrentAvatar("fox"));
        Assert.Equal("fox", game.GetCurrentAvatar());
    }
}
