using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroAppliesStoredFullscreenAndLoadsMenuAfterFiveSeconds()
    {
        Host.Reset();
        PlayerPrefs.SetInt("FullscreenPreference", 0);
        Kit.Make<LogosEnter>();
        Host.Frame();
        Assert.False(Screen.fullScreen);
        Host.Run(4.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void IntroIsFullscreenWhenNothingIsStored()
    {
        Host.Reset();
        Kit.Make<LogosEnter>();
        Assert.True(Screen.fullScreen);
    }
}
