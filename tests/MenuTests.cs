/*
 * Loads the menu scene and checks the buttons' scene changes and exit, the drifting scenery and
 * the volume slider, through Host messages, frames and the live objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void ButtonsLoadTheScenesTheyName()
    {
        Load("Menu");
        // Each level button is expected to load TestMovScene, and GoMainMenu to bring the menu
        // back.
        foreach (var level in new[] { "Level1", "Level2", "Level3" })
        {
            Host.Send(level);
            Assert.Equal("TestMovScene", SceneManager.GetActiveScene().name);
            Host.Send("GoMainMenu");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }
        Host.Send("NextScene");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        GameObject train = GameObject.FindGameObjectWithTag("Train");
        Host.Send("GoSameScene");
        Assert.Equal("TestMovScene", SceneManager.GetActiveScene().name);
        // A reload must make a new Train object, not keep the old one.
        Assert.NotSame(train, GameObject.FindGameObjectWithTag("Train"));
        Host.Send("Exit");
        Assert.True(Host.quit);
        // The quit flag is static, so it is cleared for the tests that follow.
        Host.quit = false;
    }

    [Fact]
    public void SceneryIsSpawnedMovesAlongXAndIsGoneAfterSevenSeconds()
    {
        Load("Menu");
        Host.Run(1.1f);
        GameObject track = Named("Track")[0];
        GameObject[] brushes = Named("Brush");
        Assert.Equal(2, Named("Track").Length);
        Assert.Equal(2, brushes.Length);
        Assert.InRange(track.transform.position.x, 7, 7.7f);
        Assert.Equal((0, 2), (track.transform.position.y, track.transform.position.z));
        Assert.InRange(brushes[0].transform.position.z, 3, 5);
        Assert.InRange(brushes[1].transform.position.z, -0.2f, 0.7f);
        Vector3 trackStart = track.transform.position, brushStart = brushes[0].transform.position;

        // Scenery is expected to drift 1 unit along +x each second.
        Host.Run(1);
        Assert.True(Near(trackStart + Vector3.right, track.transform.position, 0.001f));
        Assert.True(Near(brushStart + Vector3.right, brushes[0].transform.position, 0.001f));
        // At 7.4 s after loading, the first track is still there; by 7.6 s it is gone, while later
        // tracks remain.
        Host.Run(5.3f);
        Assert.Contains(track, Host.live);
        Host.Run(0.2f);
        Assert.DoesNotContain(track, Host.live);
        Assert.NotEmpty(Named("Track"));
    }

    [Fact]
    public void TheSliderSetsTheMusicVolumeForGood()
    {
        Load("Menu");
        Host.Frame();
        Host.Send("SetVolume", 0.3f);
        Host.Run(0.1f);
        Assert.Equal(0.3f, Named("Music")[0].GetComponent<AudioSource>().volume);
    }
}
