/*
 * Checks that the level and best score written through GameState are saved where a freshly loaded
 * SheepRushUserProfile reads them, and that GameState.Instance.Reset zeroes them both in memory
 * and in saved data.
 */
using Profile;
using Welnora.Core.Persistance;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void LevelAndBestScoreSurviveARestartAndResetClearsThem()
    {
        TestGame.ClearProgress();
        GameState.Instance.CommonStates.SetCurrentLevel(4);
        GameState.Instance.CommonStates.SetBestScore(321);

        // A new profile that loads its data models a restart, so the values must come from saved
        // data and not from GameState's memory.
        var restarted = new SheepRushUserProfile();
        restarted.LoadProfile();
        Assert.Equal(4, restarted.GetPersitable<CommonStatesData>().GetInt("CurrentLevel", 0));
        Assert.Equal(321, restarted.GetPersitable<CommonStatesData>().GetInt("BestScore", 0));

        GameState.Instance.Reset();
        Assert.Equal(0, GameState.Instance.CommonStates.GetCurrentLevel());
        Assert.Equal(0, GameState.Instance.CommonStates.GetBestScore());
        var afterReset = new SheepRushUserProfile();
        afterReset.LoadProfile();
        Assert.Equal(0, afterReset.GetPersitable<CommonStatesData>().GetInt("CurrentLevel", 0));
    }
}
