/*
 * Runs the end-of-round survival screen. It saves the round's kill count under a map-specific
 * PlayerPrefs key and settles a pending achievement flag. It then counts three displays (kills,
 * head shots, accuracy) up from 0 to their stored values. Start launches WeaponCutScene, which
 * starts LevelComplete after short waits. Any touch starts SkipCount, which jumps every display to
 * its target. Continue becomes true only once the counts have finished or been skipped.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WinScreenSurvival : MonoBehaviour
{
    /// <summary>
    /// Each stat has a target read from PlayerPrefs and a displayed value that counts toward it.
    /// </summary>
    public float PuppetsDown = 0f;

    public float PuppetsDown01 = 0f;

    public PackedSprite PuppetsDownSprite01 = null;

    public TextMesh PuppetsDownText01 = null;

    public float HeadShots = 0f;

    public float HeadShots02 = 0f;

    public PackedSprite HeadShotsSprite02 = null;

    public TextMesh HeadShotsText02 = null;

    public float Accuracy = 0f;

    public float Accuracy03 = 0f;

    public PackedSprite AccuracySprite03 = null;

    public TextMesh AccuracyText03 = null;

    /// <summary>
    /// False until all counters are fully shown; WeaponCutScene sets it false again when it loads
    /// the stats.
    /// </summary>
    public bool Continue = false;

    public cf FadeSprite;

    private AudioSource myAudio;

    public int Music = 0;

    public MusicWin WinMusic = null;

    private GameManager manager;

    public int kills = 0;

    public virtual void Awake()
    {
        myAudio = audio;
        Music = PlayerPrefs.GetInt("MusicOn");
    }

    public virtual void Start()
    {
        // A GameManager must be found here, because WeaponCutScene reads manager.MapSelection
        // after its first wait and throws without one.
        manager = (GameManager)FindObjectOfType(typeof(GameManager));
        StartCoroutine(WeaponCutScene());
    }

    public virtual void OnDisable()
    {
    }

    public virtual void reportAchievementFinished(string identifier)
    {
        // When the identifier matches, the achievement is marked earned and the pending report is
        // cleared. This is the same end state that the fallback in WeaponCutScene reaches.
        if (identifier == "1160372")
        {
            PlayerPrefs.SetInt("YOUR THE BOSS", 1);
            PlayerPrefs.SetInt("Report YOUR THE BOSS", 0);
        }
    }

    public virtual void reportAchievementFailed(string error)
    {
        Debug.Log("reportAchievementFailed: " + error);
    }

    public virtual IEnumerator WeaponCutScene()
    {
        yield return new WaitForSeconds(0.4f);
        // Loading happens after the 0.4 second wait, so a touch during that wait is undone: the
        // counters and Continue are reset here.
        Continue = false;
        kills = PlayerPrefs.GetInt("Kills");
        PuppetsDown = PlayerPrefs.GetInt("Kills");
        PuppetsDown01 = 0;
        HeadShots = PlayerPrefs.GetInt("HeadKills");
        HeadShots02 = 0;
        Accuracy = PlayerPrefs.GetInt("Accuracy");
        Accuracy03 = 0;
        // MapSelection holds one map, so at most one branch runs: 6 saves to Two01, 7 to Two02, 8
        // to Two03, 9 to Two04 and 16 to Two11, with ZombieMode sending maps 7 and 9 to TwoZ. The
        // kill count overwrites the stored value without comparing, and other maps save nothing.
        if (manager.MapSelection == 6)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwo01", kills);
        }

        if (manager.MapSelection == 7 && !manager.ZombieMode)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwo02", kills);
        }

        if (manager.MapSelection == 7 && manager.ZombieMode)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwoZ", kills);
        }

        if (manager.MapSelection == 8)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwo03", kills);
        }

        if (manager.MapSelection == 9 && !manager.ZombieMode)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwo04", kills);
        }

        if (manager.MapSelection == 9 && manager.ZombieMode)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwoZ", kills);
        }

        if (manager.MapSelection == 16)
        {
            yield return new WaitForSeconds(0.2f);
            PlayerPrefs.SetInt("MapSelectionTwo11", kills);
        }

        // A report of 1 is settled only when the earned key is missing or -1. A missing key is
        // first set to -1, then flipped to 1, and the report is cleared. If the key already holds
        // 1 or 0, the report stays at 1.
        int ReportYOURTHEBOSS = PlayerPrefs.GetInt("Report YOUR THE BOSS");
        if (ReportYOURTHEBOSS == 1)
        {
            if (!PlayerPrefs.HasKey("YOUR THE BOSS"))
            {
                PlayerPrefs.SetInt("YOUR THE BOSS", -1);
            }

            int YOURTHEBOSS = PlayerPrefs.GetInt("YOUR THE BOSS");
            if (YOURTHEBOSS == -1)
            {
                PlayerPrefs.SetInt("YOUR THE BOSS", 1);
                PlayerPrefs.SetInt("Report YOUR THE BOSS", 0);
            }
        }

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(LevelComplete());
    }

    public virtual IEnumerator LevelComplete()
    {
        // The step is 100 per second scaled by frame time and rounded, and at least 1. At 60 fps
        // that is round(1.67) = 2 per pass. Overshoot is clamped to the target.
        while (PuppetsDown01 < PuppetsDown)
        {
            PuppetsDown01 += Mathf.Max(1, Mathf.Round(100 * Time.deltaTime));
            if (PuppetsDown01 > PuppetsDown)
            {
                PuppetsDown01 = PuppetsDown;
            }

            yield return new WaitForSeconds(0.001f);
            // The text is set after the wait, so the last pass shows the clamped final value.
            PuppetsDownText01.text = PuppetsDown01.ToString();
        }

        while (HeadShots02 < HeadShots)
        {
            HeadShots02 += Mathf.Max(1, Mathf.Round(100 * Time.deltaTime));
            if (HeadShots02 > HeadShots)
            {
                HeadShots02 = HeadShots;
            }

            yield return new WaitForSeconds(0.001f);
            HeadShotsText02.text = HeadShots02.ToString();
        }

        // Accuracy counts up by 1 per pass rather than by frame time, so an accuracy of 75 takes
        // 75 passes.
        while (Accuracy03 < Accuracy)
        {
            Accuracy03 += 1;
            if (Accuracy03 > Accuracy)
            {
                Accuracy03 = Accuracy;
                if (Accuracy03 > 100)
                {
                    Accuracy03 = 100;
                }
            }

            yield return new WaitForSeconds(0.001f);
            AccuracyText03.text = Accuracy03.ToString() + " %";
        }

        // Reached only after all three loops end. SkipCount can end them early, because it sets
        // each displayed value equal to its target.
        Continue = true;
    }

    /// <summary>
    /// Sets each display to its final value, pausing briefly between them. A running LevelComplete
    /// then finds its loop conditions false and ends on its own.
    /// </summary>
    public virtual IEnumerator SkipCount()
    {
        PuppetsDown01 = PuppetsDown;
        PuppetsDownText01.text = PuppetsDown01.ToString();
        yield return new WaitForSeconds(0.01f);
        HeadShots02 = HeadShots;
        HeadShotsText02.text = HeadShots02.ToString();
        yield return new WaitForSeconds(0.01f);
        Accuracy03 = Accuracy;
        AccuracyText03.text = Accuracy03.ToString() + " %";
        Continue = true;
    }

    public virtual void Update()
    {
        // Every touch that begins this frame starts its own SkipCount, so two fingers start two.
        // The extra one only writes the same final values again.
        Touch[] touches = Input.touches;
        for (int z = 0; z < touches.Length; z++)
        {
            Ray ray = Camera.main.ScreenPointToRay(touches[z].position);
            if (touches[z].phase == TouchPhase.Began)
            {
                StartCoroutine(SkipCount());
            }
        }
    }

    public virtual void Main()
    {
    }
}
