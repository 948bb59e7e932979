/*
 * Checks GameData's saved progress, background unlocks and sound setting, and GlobaleData's cell
 * colours and background picture paths. The constructor deletes the settings file, and xUnit
 * builds a new instance for each test, so every test starts from an empty save; with parallel runs
 * turned off for the assembly, no test can see another's saved values.
 */
using UnityEngine;
using Xunit;

// The game has static instances and one save file, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    public DataTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void ProgressIsSavedOnlyForwardWithinTheModeAndPerMode()
    {
        Assert.Equal(1, GameData.GetSavePassId(GameMode.GameMode_001));
        Assert.True(GameData.CompletePoints(GameMode.GameMode_001, 5));
        // Lower levels than the saved one give false, and 223 is refused as past the last of 222
        // levels.
        Assert.False(GameData.CompletePoints(GameMode.GameMode_001, 3));
        Assert.False(GameData.CompletePoints(GameMode.GameMode_001, 223));
        Assert.True(GameData.CompletePoints(GameMode.GameMode_001, 222));
        Assert.Equal(222, GameData.GetSavePassId(GameMode.GameMode_001));
        Assert.Equal(1, GameData.GetSavePassId(GameMode.GameMode_002));
    }

    [Fact]
    public void BackgroundZeroIsAlwaysUnlockedAndSoundDefaultsOn()
    {
        // Locking background 0 still reads 1, while a background never set reads 0.
        GameData.SetBgCellIsUnLock(0, 0);
        Assert.Equal(1, GameData.GetBgCellIsUnLock(0));
        Assert.Equal(0, GameData.GetBgCellIsUnLock(1));
        Assert.Equal(1, GameData.GetSoundState());
        GameData.SetSoundState(0);
        Assert.Equal(0, GameData.GetSoundState());
    }

    [Fact]
    public void CellColourFollowsItsType()
    {
        Color sign = GlobaleData.GetColorByCellType(2);
        Assert.Equal(new[] { 1f, 1f, 0.4f, 1f }, new[] { sign.r, sign.g, sign.b, sign.a });
        Assert.Equal(1f, GlobaleData.GetColorByCellType(0).b);
        Assert.Throws<System.IndexOutOfRangeException>(() => GlobaleData.GetColorByCellType(14));
    }

    [Fact]
    public void BackgroundPicturePath()
    {
        Assert.Equal("bg/3", GlobaleData.GetBgIcon(3).name);
        // Id 12 is expected to fall back to picture 9 and -1 to the default one; -2 finds no
        // resource and gives null.
        Assert.Equal("bg/9", GlobaleData.GetBgIcon(12).name);
        Assert.Equal("bg/default", GlobaleData.GetBgIcon(-1).name);
        Assert.Null(GlobaleData.GetBgIcon(-2));
    }
}
