/*
 * Plays the game end to end through Scene.Tap, one job per test, and checks the printed screen,
 * which objects show and what was saved. Each test starts from a deleted settings file and a newly
 * built scene, and Tap keeps the last screen in a field so the assertions can read it after a run
 * of taps. Printed catches what the ad stub, OpenURL and the log write by redirecting both
 * standard output and error. Some tests call Game.Instance directly to reach a level without
 * tapping through the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One test a job, through Game as the example's scene joins it, from an empty save.
public class JobTests
{
    Scene scene;
    string screen;
    /// <summary>
    /// Six slides that colour every lit cell of level 1 within its nine steps.
    /// </summary>
    static readonly string[] winLevel1 = { "PlayUI.UpEvent", "PlayUI.DownEvent", "PlayUI.RightEvent", "PlayUI.DownEvent", "PlayUI.UpEvent", "PlayUI.LeftEvent" };

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        scene = Scene.Load();
    }

    /// <summary>
    /// Only the screen after the last tap is kept, and a refused or unknown tap's message replaces
    /// it as well.
    /// </summary>
    string Tap(params string[] taps)
    {
        foreach (string tap in taps)
        {
            screen = scene.Tap(tap);
        }
        return screen;
    }

    /// <summary>
    /// Matches any component on an object of that name, so plain objects such as faileObj, which
    /// carry only their transform, are found too.
    /// </summary>
    bool Shows(string name)
    {
        return scene.Find(null).Exists(c => c.gameObject.name == name && c.gameObject.activeInHierarchy);
    }

    // What the ads, OpenURL and the log print while the taps run.
    string Printed(params string[] taps)
    {
        // One writer takes both streams, so ad lines and log lines keep the order they were
        // written in; the original writers are put back afterwards.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        TextWriter error = Console.Error;
        Console.SetOut(output);
        Console.SetError(output);
        Tap(taps);
        Console.SetOut(console);
        Console.SetError(error);
        return output.ToString();
    }

    // Slides round and round until the steps run out.
    void FailLevel()
    {
        string[] moves = { "PlayUI.UpEvent", "PlayUI.LeftEvent", "PlayUI.DownEvent", "PlayUI.RightEvent" };
        // Cycling up, left, down and right keeps the marker moving; the cap of 100 taps stops the
        // loop even if the fail panel never appears.
        for (int i = 0; i < 100 && !Shows("faileObj"); i++)
        {
            Tap(moves[i % 4]);
        }
    }

    [Fact]
    public void StartShowsOnlyTheTitle()
    {
        // Only the title prints, yet all 222 level cells and 9 picker cells already exist under
        // inactive panels.
        Assert.Equal("[MainUI]" + Environment.NewLine, scene.Screen());
        Assert.Equal(222, scene.Find("PassCell").Count);
        Assert.Equal(9, scene.Find("BgSelcell").Count);
    }

    [Fact]
    public void ChoosingAModeListsItsOpenLevels()
    {
        GameData.CompletePoints(GameMode.GameMode_001, 3);
        // With level 3 saved, mode 0 lists 1-3 open, mode 1 has no progress and opens only level
        // 1, and the shown but locked second cell refuses a tap.
        Assert.Equal("[SelPassUI]\nlevels: 1-3 open, 4-222 locked\n", Tap("MainUI.Begin 0").Replace(Environment.NewLine, "\n"));
        Assert.Contains("levels: 1 open, 2-222 locked", Tap("SelPassUI.BackClick", "MainUI.Begin 1"));
        Assert.StartsWith("not tappable now", Tap("PassCell[1].cellTouchEvent"));

        // Level 13 is the first cell of row 4: 180 * 4.5 + 400 - 960 scrolled.
        GameData.CompletePoints(GameMode.GameMode_001, 13);
        Tap("SelPassUI.BackClick", "MainUI.Begin 0");
        // The lookup is by the exact class name, and the scene holds one ScrollRect.
        Assert.Equal(250, ((UnityEngine.UI.ScrollRect)scene.Find("ScrollRect")[0]).content.anchoredPosition.y);
    }

    [Fact]
    public void StartingALevelShowsItsBoardLabelAndSteps()
    {
        // Level 1 allows 9 steps, and one row starts as '...@oooo' with the marker fourth.
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        Assert.Contains("passIdText: 一星: 1/222", screen);
        Assert.Contains("setpText: 步数：0/9", screen);
        Assert.Contains("...@oooo", screen);
        string board = screen;
        // Leaving and starting level 1 again gives the same screen, so nothing of the first visit
        // carries over.
        Assert.Equal(board, Tap("PlayUI.BackClick", "PassCell[0].cellTouchEvent"));
        // The label's prefix follows the mode: 一星 for mode 0, 二星 for mode 1.
        Assert.Contains("passIdText: 二星: 1/222", Tap("PlayUI.BackClick", "SelPassUI.BackClick", "MainUI.Begin 1", "PassCell[0].cellTouchEvent"));
    }

    [Fact]
    public void SlidingColoursTheCellsAndCountsOneStep()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent", "PlayUI.UpEvent");
        // Sliding up moves the marker to the end of its column and colours each cell it leaves
        // behind; a second up moves nothing and counts no step, so the screen is unchanged.
        Assert.Contains("...@...o\n...#...o\n...#...o\n...#oooo", screen.Replace(Environment.NewLine, "\n"));
        Assert.Contains("步数：1/9", screen);
        Assert.Equal(screen, Tap("PlayUI.UpEvent"));
    }

    [Fact]
    public void ColouringEveryLitCellWins()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        Tap(winLevel1);
        Assert.Contains("[ResultUI]", screen);
        // Winning shows the result panel with its next button and saves level 2 as reached.
        Assert.True(Shows("nextBtn"));
        Assert.Equal(2, GameData.GetSavePassId(GameMode.GameMode_001));
    }

    [Fact]
    public void RunningOutOfStepsFails()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        FailLevel();
        // Level 1 fails without a video offer, while level 16, tapped as PassCell[15], offers the
        // video.
        Assert.True(Shows("faileText2") && Shows("rePlayBtn") && !Shows("palyAdsBtn"));
        GameData.CompletePoints(GameMode.GameMode_001, 16);
        Tap("PlayUI.BackClick", "PassCell[15].cellTouchEvent");
        FailLevel();
        Assert.True(Shows("faileText1") && Shows("palyAdsBtn") && !Shows("faileText2"));
    }

    [Fact]
    public void RewardedVideoAddsTenStepsOncePerLevel()
    {
        GameData.CompletePoints(GameMode.GameMode_001, 16);
        Tap("MainUI.Begin 0", "PassCell[15].cellTouchEvent");
        FailLevel();
        // Level 16 has 20 steps; the video raises the limit to 30 and hides the fail panel, but
        // after a second failure there is no offer and PlayAds leaves 30/30.
        Assert.Contains("步数：20/20", screen);
        Assert.Contains("步数：20/30", Tap("PlayUI.PlayAds"));
        Assert.False(Shows("faileObj"));
        FailLevel();
        Assert.True(Shows("faileText2") && !Shows("palyAdsBtn"));
        Assert.Contains("步数：30/30", Tap("PlayUI.PlayAds"));
    }

    [Fact]
    public void ReplayStartsTheLevelAgain()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent", "PlayUI.UpEvent", "PlayUI.RePlay");
        Assert.Contains("步数：0/9", screen);
        Tap(winLevel1);
        // RefreshClick restarts the same level instead of moving on, so the count is back to 0/9.
        Assert.DoesNotContain("[ResultUI]", Tap("ResultUI.RefreshClick"));
        Assert.Contains("步数：0/9", screen);
    }

    [Fact]
    public void NextLevelPlaysFullScreenAdsAtTheModesLevels()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        Tap(winLevel1);
        Tap("ResultUI.NextClick");
        Assert.Contains("一星: 2/222", screen);
        // Each tuple is mode, level won and whether Next plays the full-screen ad: mode 0 plays
        // after level 6 but not 5, mode 1 after 8 and 12 but not 4, and the level always moves on
        // by one.
        foreach (var (mode, passId, ad) in new[] { (0, 5, false), (0, 6, true), (1, 4, false), (1, 8, true), (1, 12, true) })
        {
            Game.Instance.BeginGame(mode);
            Game.Instance.PlayPass(passId);
            Game.Instance.WinEvent();
            Assert.Equal(ad, Printed("ResultUI.NextClick").Contains("ad 000000001 played"));
            Assert.Equal(passId + 1, Game.Instance.PassId);
        }
        Game.Instance.PlayPass(222);
        Game.Instance.WinEvent();
        // After the last level the next button is hidden, so the tap is refused and the level
        // stays at 222.
        Assert.False(Shows("nextBtn"));
        Tap("ResultUI.NextClick");
        Assert.Equal(222, Game.Instance.PassId);
    }

    [Fact]
    public void BackLeadsToTheLevelListAndTitle()
    {
        // Back from play returns to the level list; back from the result returns there with level
        // 2 open; back from the list leaves only the title.
        Assert.Contains("[SelPassUI]", Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent", "PlayUI.BackClick"));
        Tap("PassCell[0].cellTouchEvent");
        Tap(winLevel1);
        Assert.DoesNotContain("[PlayUI]", Tap("ResultUI.BackClick"));
        Assert.Contains("levels: 1-2 open", screen);
        Assert.Equal("[MainUI]" + Environment.NewLine, Tap("SelPassUI.BackClick"));
    }

    [Fact]
    public void HelpOpensOverThePlayPanelAndCloses()
    {
        // Help shows over the play panel with both headers printed, and closing it removes only
        // the help header.
        Assert.Contains("[HelpUI]", Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent", "PlayUI.HelpClick"));
        Assert.Contains("[PlayUI]", screen);
        Assert.DoesNotContain("[HelpUI]", Tap("HelpUI.CloseClick"));
    }

    [Fact]
    public void PickerUnlocksByVideoChoosesAndSetsThePicture()
    {
        GameData.CompletePoints(GameMode.GameMode_001, 6);
        Tap("MainUI.Begin 0", "PassCell[5].cellTouchEvent", "Game.OpenSelbgIconUI");
        // With level 6 reached the picker button shows; tapping a locked picture plays rewarded
        // video slot 000000003 and unlocks it, a second tap chooses it, and closing sets the play
        // background.
        Assert.True(Shows("selbgBtn"));
        Assert.Contains("pictures: 0 chosen, 1 locked, 2 locked, 3 locked", screen);
        Assert.Contains("ad 000000003 played", Printed("BgSelcell[3].CellTouchEvent"));
        Assert.Contains("0 chosen, 1 locked, 2 locked, 3 unlocked", screen);
        Assert.Contains("0 unlocked, 1 locked, 2 locked, 3 chosen", Tap("BgSelcell[3].CellTouchEvent"));
        Assert.Contains("picture: bg/3", Tap("BgHandleUI.CloseClick"));
        // Choosing picture 0 again brings the play background back to bg/0.
        Assert.Contains("picture: bg/0", Tap("Game.OpenSelbgIconUI", "BgSelcell[0].CellTouchEvent", "BgHandleUI.CloseClick"));
    }

    [Fact]
    public void ResultExtrasPlayTheAdAndOpenAddresses()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        Tap(winLevel1);
        // OnAdsEvent plays the full-screen ad, OnRefuseEvent hides the extras, and the score and
        // more-games actions print their addresses through the OpenURL stub.
        Assert.Contains("ad 000000001 played", Printed("ResultUI.OnAdsEvent"));
        Tap("ResultUI.OnRefuseEvent");
        Assert.False(Shows("externObj"));
        Assert.Contains("OpenURL: https://store.example/app/review", Printed("ResultUI.OnScoreEvent"));
        Assert.Contains("OpenURL: https://store.example/developer/apps", Printed("Game.MoreGames"));
    }

    [Fact]
    public void SavedDataSurvivesARestart()
    {
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent");
        Tap(winLevel1);
        // Two taps on picture 2 unlock and then choose it.
        Tap("Game.OpenSelbgIconUI", "BgSelcell[2].CellTouchEvent", "BgSelcell[2].CellTouchEvent");
        // Only the scene is rebuilt; the settings file stays, so progress and the chosen picture
        // must come back from it.
        scene = Scene.Load();
        Assert.Contains("levels: 1-2 open", Tap("MainUI.Begin 0"));
        Assert.Contains("levels: 1 open", Tap("SelPassUI.BackClick", "MainUI.Begin 1"));
        Assert.Contains("0 unlocked, 1 locked, 2 chosen", Tap("Game.OpenSelbgIconUI"));
    }

    [Fact]
    public void AnswerReplayWinsTheLevelAndExportPrintsIt()
    {
        // RewardEvent after one move brings back the starting board, so the answer starts from
        // level 1's first position.
        Tap("MainUI.Begin 0", "PassCell[0].cellTouchEvent", "PlayUI.UpEvent", "Game.RewardEvent");
        Assert.Contains("...@oooo", screen);
        var keys = new List<int>();
        Game.Instance.PlayUI.GetAnswerList(1, keys);
        // Export prints "pass 1:" followed by the same keys joined by commas.
        Assert.Contains("pass 1: " + string.Join(",", keys), Printed("Game.ExportPassEvent"));
        foreach (int key in keys)
        {
            // One Answernext per key plays the whole answer and wins.
            Tap("Game.Answernext");
        }
        Assert.Contains("[ResultUI]", screen);
        Assert.Equal(2, GameData.GetSavePassId(GameMode.GameMode_001));
        // A further Answernext on the result screen changes nothing.
        Assert.Equal(screen, Tap("Game.Answernext"));
    }
}
