using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// Built through the start's Load and pressed through its Press, as the program joins them.
public class SelectManagerTests
{
    /// <summary>
    /// Presses the buttons in the order given and returns the same manager, so calls can chain onto
    /// Load.
    /// </summary>
    static SelectManager Pressed(SelectManager m, params string[] buttons)
    {
        foreach (string button in buttons) Program.Press(m, button);
        return m;
    }

    /// <summary>
    /// Order is title, level select, stage select, matching the expected arrays below.
    /// </summary>
    static bool[] Canvases(SelectManager m) =>
        new[] { m.canvasTitle.activeSelf, m.canvasLevelSelect.activeSelf, m.canvasStageSelect.activeSelf };

    static string Text(GameObject text) => text.GetComponent<Text>().text;

    [Fact]
    public void StartShowsOnlyTheTitleAndResetsTheSavedChoice()
    {
        // Values other than 1 make the reset by Start visible.
        PlayerPrefs.SetInt("iLevel", 3);
        PlayerPrefs.SetInt("iStage", 7);
        SelectManager m = Program.Load();
        Assert.Equal(new[] { true, false, false }, Canvases(m));
        Assert.Equal(1, PlayerPrefs.GetInt("iLevel", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("iStage", 0));
    }

    [Fact]
    public void LevelSelectShowsPageOneWithClearsAndOpenStages()
    {
        // Keys are CLEAR_ plus a two-digit level and a three-digit stage; the test expects stage 1
        // cleared to show three stars, stage 2 open and stage 3 off.
        PlayerPrefs.SetInt("CLEAR_04_001", 1);
        PlayerPrefs.SetInt("CLEAR_04_002", 0);
        SelectManager m = Pressed(Program.Load(), "ButtonLevelSelect:4");
        Assert.Equal(new[] { false, false, true }, Canvases(m));
        Assert.Equal("1", Text(m.textStageSelect[0]));
        Assert.Equal("★★★", Text(m.textStageClear[0]));
        Assert.Equal("", Text(m.textStageClear[1]));
        Assert.Equal(new[] { "on", "on", "off" }, new[] { On(m, m.buttonStageSelect[0]), On(m, m.buttonStageSelect[1]), On(m, m.buttonStageSelect[2]) });
    }

    [Fact]
    public void NextAndPrevTurnPagesWithinOneToFive()
    {
        PlayerPrefs.SetInt("CLEAR_05_020", 1);
        // Prev on page 1 stays there, and Next shows page 2, stages 21 to 40; stage 21 is on
        // because stage 20 is cleared.
        SelectManager m = Pressed(Program.Load(), "ButtonLevelSelect:5", "ButtonPrevStages", "ButtonNextStage");
        Assert.Equal(2, m.iPage);
        Assert.Equal("21", Text(m.textStageSelect[0]));
        Assert.Equal("40", Text(m.textStageSelect[19]));
        Assert.Equal("on", On(m, m.buttonStageSelect[0]));
        // The shared key is set back, and Prev then Next redraws page 2 so the change shows.
        PlayerPrefs.SetInt("CLEAR_05_020", 0);
        Pressed(m, "ButtonPrevStages", "ButtonNextStage");
        Assert.Equal("off", On(m, m.buttonStageSelect[0]));
        // Four Next presses from page 2 would pass page 5, so the last slot is expected to stay at
        // stage 100.
        Pressed(m, "ButtonNextStage", "ButtonNextStage", "ButtonNextStage", "ButtonNextStage");
        Assert.Equal("100", Text(m.textStageSelect[19]));
    }

    [Fact]
    public void StageSelectLoadsAnOpenStageAndIgnoresALockedOne()
    {
        // On page 2 the argument 3 is expected to pick stage 23, open since 22 is cleared, while 4
        // picks stage 24, locked since 23 is not.
        PlayerPrefs.SetInt("CLEAR_03_022", 1);
        PlayerPrefs.SetInt("CLEAR_03_023", 0);
        // Cleared so that a scene loaded by another test is not counted.
        SceneManager.loadedScene = null;
        SelectManager m = Pressed(Program.Load(), "ButtonLevelSelect:3", "ButtonNextStage", "ButtonStageSelect:4");
        Assert.Null(SceneManager.loadedScene);
        Assert.Equal(1, PlayerPrefs.GetInt("iStage", 0));
        Pressed(m, "ButtonStageSelect:3");
        Assert.Equal("mainScene", SceneManager.loadedScene);
        Assert.Equal(3, PlayerPrefs.GetInt("iLevel", 0));
        Assert.Equal(23, PlayerPrefs.GetInt("iStage", 0));
    }

    static void AssertLevelSelectAllOn(SelectManager m)
    {
        Assert.Equal(new[] { false, true, false }, Canvases(m));
        Assert.All(m.buttonLevelSelect, button => Assert.Equal("on", On(m, button)));
    }

    [Fact]
    public void ButtonStartShowsTheLevelSelectWithEveryLevelOn()
    {
        AssertLevelSelectAllOn(Pressed(Program.Load(), "ButtonStart"));
    }

    [Fact]
    public void BackGoesToTheLevelSelectThenToTheTitle()
    {
        SelectManager m = Pressed(Program.Load(), "ButtonLevelSelect:3", "ButtonBack2");
        AssertLevelSelectAllOn(m);
        Pressed(m, "ButtonBack1");
        Assert.Equal(new[] { true, false, false }, Canvases(m));
    }
}
