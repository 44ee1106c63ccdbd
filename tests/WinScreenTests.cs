/*
 * Drives a WinScreenSurvival through simulated frames, with saved preferences seeded at 57 kills,
 * 12 head kills and 64 accuracy, and checks its counter texts, its Continue flag and which
 * preference keys it writes. LayOut builds the scene and RunUntil advances frames, and each test
 * then asserts on what is left.
 */
using UnityEngine;
using Xunit;

public class WinScreenTests : SceneTest
{
    /// <summary>
    /// These are the per-map keys the screen may write, and the key test checks them all.
    /// </summary>
    private static readonly string[] MapKeys =
        { "MapSelectionTwo01", "MapSelectionTwo02", "MapSelectionTwo03", "MapSelectionTwo04", "MapSelectionTwoZ", "MapSelectionTwo11" };

    /// <summary>
    /// Sets the three totals the screen counts up to, and the map and mode on the GameManager,
    /// before attaching the screen and its three text meshes.
    /// </summary>
    private static WinScreenSurvival LayOut(int map, bool zombie)
    {
        PlayerPrefs.SetInt("Kills", 57);
        PlayerPrefs.SetInt("HeadKills", 12);
        PlayerPrefs.SetInt("Accuracy", 64);
        GameManager manager = Add<GameManager>("GameManager");
        manager.MapSelection = map;
        manager.ZombieMode = zombie;
        Add<Camera>("Main Camera");
        GameObject screen = new GameObject("WinScreen");
        screen.AddComponent<AudioSource>();
        WinScreenSurvival win = screen.AddComponent<WinScreenSurvival>();
        win.PuppetsDownText01 = Add<TextMesh>("PuppetsDownText01");
        win.HeadShotsText02 = Add<TextMesh>("HeadShotsText02");
        win.AccuracyText03 = Add<TextMesh>("AccuracyText03");
        return win;
    }

    private static void RunUntil(System.Func<bool> done)
    {
        // The 2000-frame cap ends the loop if the condition never holds, so the test's own
        // assertion then fails.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    [Fact]
    public void CountsTheTotalsUpAndSavesTheKillsUnderTheMapsKey()
    {
        WinScreenSurvival win = LayOut(7, false);
        RunUntil(() => win.Continue);

        Assert.True(win.Continue);
        Assert.Equal("57", win.PuppetsDownText01.text);
        Assert.Equal("12", win.HeadShotsText02.text);
        Assert.Equal("64 %", win.AccuracyText03.text);
        // Map 7 in normal mode is expected to store the kill count, 57, under the second key.
        Assert.Equal(57, PlayerPrefs.GetInt("MapSelectionTwo02"));
    }

    [Theory]
    [InlineData(9, true, "MapSelectionTwoZ")]
    [InlineData(3, false, null)]
    public void WritesOnlyTheKeyOfTheMapAndMode(int map, bool zombie, string key)
    {
        WinScreenSurvival win = LayOut(map, zombie);
        RunUntil(() => win.Continue);

        // A null key, as for map 3 in normal mode, means that no listed key may exist; otherwise
        // only the matching key may exist.
        foreach (string mapKey in MapKeys)
        {
            Assert.Equal(mapKey == key, PlayerPrefs.HasKey(mapKey));
        }
    }

    [Fact]
    public void ATouchDuringTheCountJumpsEveryCounterToItsTotal()
    {
        WinScreenSurvival win = LayOut(7, false);
        // Waiting only until the first text is set stops during the count, which the next
        // assertion confirms.
        RunUntil(() => win.PuppetsDownText01.text != null);
        Assert.False(win.Continue);

        // One Began touch for a single frame, then none, so the tap is seen once; three more
        // frames let the screen settle.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        PlayerLoop.RunFrame();
        Input.touches = new Touch[0];
        RunFrames(3);

        Assert.True(win.Continue);
        Assert.Equal("57", win.PuppetsDownText01.text);
        Assert.Equal("12", win.HeadShotsText02.text);
        Assert.Equal("64 %", win.AccuracyText03.text);
    }

    [Theory]
    [InlineData(null, 1, 0)]
    [InlineData(0, 0, 1)]
    public void APendingReportMarksTheAwardOnlyWhenNoneIsStored(int? stored, int award, int report)
    {
        // With a report pending, a missing award key becomes 1 and the report flag drops to 0, but
        // an award already stored as 0 stays 0 and the report stays 1.
        PlayerPrefs.SetInt("Report YOUR THE BOSS", 1);
        if (stored != null)
        {
            PlayerPrefs.SetInt("YOUR THE BOSS", stored.Value);
        }
        WinScreenSurvival win = LayOut(7, false);
        RunUntil(() => win.Continue);

        Assert.Equal(award, PlayerPrefs.GetInt("YOUR THE BOSS"));
        Assert.Equal(report, PlayerPrefs.GetInt("Report YOUR THE BOSS"));
    }

    [Fact]
    public void TheFinishedReportMarksOnlyItsOwnAward()
    {
        WinScreenSurvival win = LayOut(7, false);
        PlayerPrefs.SetInt("Report YOUR THE BOSS", 1);

        // Any other ID leaves the award unset; only the matching ID sets it to 1 and clears the
        // report flag.
        win.reportAchievementFinished("42");
        Assert.False(PlayerPrefs.HasKey("YOUR THE BOSS"));

        win.reportAchievementFinished("1160372");
        Assert.Equal(1, PlayerPrefs.GetInt("YOUR THE BOSS"));
        Assert.Equal(0, PlayerPrefs.GetInt("Report YOUR THE BOSS"));
    }
}
