/*
 * Clicks through the menu of scene 0, each click given as a "click=x,y" input line, and checks
 * which clicks load scene 1.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
    [Fact]
    public void StartButtonLoadsTheLevelWithThePistolHud() {
        Play.Load(0);
        Play.Frames(1);
        Assert.Empty(Play.Frames(1, "click=10,10"));
        Assert.Equal(0, Engine.LoadedLevel);
        Assert.Contains("scene 1 loaded", Play.Frames(1, "click=512,384"));
        // The HUD texts are read one frame after the load is reported.
        Play.Frames(1);
        Assert.Equal("9", Play.Find<UnityEngine.UI.Text>("ammotxt").text);
        Assert.Equal("36", Play.Find<UnityEngine.UI.Text>("ammomtxt").text);
    }

    [Fact]
    public void HelpShowsItsChildWhoseStartButtonLoadsTheLevel() {
        Play.Load(0);
        Play.Frames(1, "click=512,479");
        Assert.True(GameObject.Find("Menu").transform.FindChild("help").gameObject.active);
        Assert.Contains("scene 1 loaded", Play.Frames(1, "click=512,559"));
    }
}
