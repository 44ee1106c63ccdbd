/*
 * Each screen is checked after one frame. ScoreOffline should show stored scores as text, and
 * AchivmentMedal should light its sprite to alpha 1 only for an award stored as 1; otherwise it
 * stays at 0.2. Each test fills the screen's fields by hand, because SceneTest's Add assigns
 * nothing.
 */
using UnityEngine;
using Xunit;

public class ScoresScreenTests : SceneTest
{
    [Fact]
    public void ShowsTheStoredScoresAndZeroForKeysNeverWritten()
    {
        PlayerPrefs.SetInt("LTwo01", 1200);
        PlayerPrefs.SetInt("MapSelectionTwo02", 57);
        ScoreOffline scores = Add<ScoreOffline>("Scores");
        foreach (var field in typeof(ScoreOffline).GetFields())
        {
            if (field.FieldType == typeof(TextMesh))
            {
                field.SetValue(scores, Add<TextMesh>(field.Name));
            }
        }
        PlayerLoop.RunFrame();

        Assert.Equal("1200", scores.OverallScoreText01.text);
        Assert.Equal("57", scores.MapSelectionText02.text);
        // Nothing ever writes the key behind this text, so GetInt's default of 0 is shown.
        Assert.Equal("0", scores.MapSelectionTextZ.text);
    }
}

public class MedalTests : SceneTest
{
    private static AchivmentMedal LayOut(System.Action<AchivmentMedal> tick)
    {
        AchivmentMedal medal = Add<AchivmentMedal>("Medal");
        // The sprite is assigned before the first frame, so the medal's Start finds it.
        medal.MedalSprite = Add<PackedSprite>("MedalSprite");
        tick(medal);
        PlayerLoop.RunFrame();
        return medal;
    }

    [Theory]
    [InlineData(1, 1f)]
    [InlineData(0, 0.2f)]
    [InlineData(-1, 0.2f)]
    [InlineData(null, 0.2f)]
    public void IsLitOnlyWhenItsAwardIsOne(int? stored, float alpha)
    {
        // In the null case the key is never written, which reads the same as 0.
        if (stored != null)
        {
            PlayerPrefs.SetInt("Puppet Lover", stored.Value);
        }

        Assert.Equal(alpha, LayOut(medal => medal.PuppetLover = true).MedalSprite.color.a);
    }

    [Fact]
    public void TheBossMedalClearsItsReportAndTheWarContinuesReadsConquerTheStudio()
    {
        PlayerPrefs.SetInt("Report YOUR THE BOSS", 1);
        PlayerPrefs.SetInt("Conquer the studio", 1);

        // With its report set, the boss medal stays faint and clears the report to 0.
        Assert.Equal(0.2f, LayOut(medal => medal.YOURTHEBOSS = true).MedalSprite.color.a);
        Assert.Equal(0, PlayerPrefs.GetInt("Report YOUR THE BOSS"));
        // The second medal shares the scene with the first. Its award is read from "Conquer the
        // studio".
        Assert.Equal(1f, LayOut(medal => medal.TheWarContinues = true).MedalSprite.color.a);
    }
}
