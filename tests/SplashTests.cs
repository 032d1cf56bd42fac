/*
 * Checks that the splash hides the cursor at once and switches to the intro between 5.9 and 6.1
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : Play
{
    [Fact]
    public void SplashHidesTheCursorAndLoadsTheIntroSixSecondsLater()
    {
        Scenes.SplashScene();
        Frames(0.1f);
        Assert.False(Cursor.visible);
        Frames(5.8f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("intro", SceneManager.GetActiveScene().name);
    }
}
