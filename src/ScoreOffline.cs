/*
 * Displays stored offline survival results. On Start, Score reads nine integers from PlayerPrefs
 * and writes each one into its TextMesh. The MapSelectionTwo keys are the per-map kill counts that
 * WinScreenSurvival saves at the end of a round; a key that was never written reads as 0.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreOffline : MonoBehaviour
{
    public TextMesh OverallScoreText01;

    public TextMesh OverallScoreText02;

    public TextMesh OverallScoreText03;

    public int OverallScore01 = 0;

    public int OverallScore02 = 0;

    public int OverallScore03 = 0;

    public int MapSelection01 = 0;

    public TextMesh MapSelectionText01;

    public int MapSelection02 = 0;

    public TextMesh MapSelectionText02;

    public int MapSelection03 = 0;

    public TextMesh MapSelectionText03;

    public int MapSelection04 = 0;

    public TextMesh MapSelectionText04;

    public int MapSelectionZ = 0;

    public TextMesh MapSelectionTextZ;

    public int MapSelection11 = 0;

    public TextMesh MapSelectionText11;

    public virtual void Start()
    {
        Score();
    }

    /// <summary>
    /// Each value is read and then shown, in order. Every TextMesh field must be assigned in the
    /// inspector: an unassigned one throws at its line, and the displays after it are not updated.
    /// </summary>
    public virtual void Score()
    {
        OverallScore01 = PlayerPrefs.GetInt("LTwo01");
        OverallScoreText01.text = OverallScore01.ToString();
        OverallScore02 = PlayerPrefs.GetInt("LTwo02");
        OverallScoreText02.text = OverallScore02.ToString();
        OverallScore03 = PlayerPrefs.GetInt("LTwo03");
        OverallScoreText03.text = OverallScore03.ToString();
        MapSelection01 = PlayerPrefs.GetInt("MapSelectionTwo01");
        MapSelectionText01.text = MapSelection01.ToString();
        MapSelection02 = PlayerPrefs.GetInt("MapSelectionTwo02");
        MapSelectionText02.text = MapSelection02.ToString();
        MapSelection03 = PlayerPrefs.GetInt("MapSelectionTwo03");
        MapSelectionText03.text = MapSelection03.ToString();
        MapSelection04 = PlayerPrefs.GetInt("MapSelectionTwo04");
        MapSelectionText04.text = MapSelection04.ToString();
        MapSelectionZ = PlayerPrefs.GetInt("MapSelectionTwoZ");
        MapSelectionTextZ.text = MapSelectionZ.ToString();
        MapSelection11 = PlayerPrefs.GetInt("MapSelectionTwo11");
        MapSelectionText11.text = MapSelection11.ToString();
    }

    public virtual void Main()
    {
    }
}
