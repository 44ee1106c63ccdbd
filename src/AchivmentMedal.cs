/*
 * Shows one achievement medal as faded or fully visible, depending on a value stored in
 * PlayerPrefs. Each instance is configured by turning on one of the bool flags in the inspector.
 * Start fades the sprite and then calls Medal, which reads the PlayerPrefs key matching the set
 * flag and lights the sprite only when that key holds 1. The "Report YOUR THE BOSS" key cleared
 * here is the same one WinScreenSurvival reads and settles.
 */
using System;
using UnityEngine;

[Serializable]
public class AchivmentMedal : MonoBehaviour
{
    public PackedSprite MedalSprite = null;

    public bool FullyStocked = false;

    public bool Survivor = false;

    public bool FloorCleaner = false;

    public bool JanitorOfTheYear = false;

    public bool PuppetLover = false;

    public bool Untouchable = false;

    public bool PuppetSlayer = false;

    public bool PuppetMaster = false;

    public bool LegendaryPuppeteer = false;

    public bool ChampionOfJanitors = false;

    public bool PuppetTerminator = false;

    public bool FilthyRich = false;

    public bool SuperStar = false;

    public bool Perky = false;

    public bool Potofgold = false;

    public bool TheWarContinues = false;

    public bool StudioIsSparklyClean = false;

    public bool FearNoEvil = false;

    public bool WhosTheBoss = false;

    public bool SmokingHOT = false;

    public bool MajorChaos = false;

    public bool SuperSoldier = false;

    public bool ProfessionalCleaner = false;

    public bool Employeeoftheyear = false;

    public bool YOURTHEBOSS = false;

    /// <summary>
    /// Holds the PlayerPrefs value of the checked medal. GetInt returns 0 for a key never set, so
    /// an unearned medal stays faded.
    /// </summary>
    public int MedalWon = 0;

    public virtual void Start()
    {
        // Alpha 0.2 draws the medal faded. This has to run before Medal, because Medal may raise
        // alpha to 1; in the other order an earned medal would be faded again.
        MedalSprite.SetColor(new Color(255, 255, 255, 0.2f));
        Medal();
    }

    public virtual void TurnOnMedal()
    {
        MedalSprite.SetColor(new Color(255, 255, 255, 1));
    }

    /// <summary>
    /// The checks are separate ifs, so if several flags are set, the last matching key in this
    /// order decides MedalWon. For example, with FullyStocked and Perky both true, "Perky" is read.
    /// With no flag set, MedalWon keeps its current value.
    /// </summary>
    public virtual void Medal()
    {
        if (FullyStocked)
        {
            MedalWon = PlayerPrefs.GetInt("Fully Stocked");
        }

        if (Survivor)
        {
            MedalWon = PlayerPrefs.GetInt("Survivor");
        }

        if (FloorCleaner)
        {
            MedalWon = PlayerPrefs.GetInt("Floor Cleaner");
        }

        if (JanitorOfTheYear)
        {
            MedalWon = PlayerPrefs.GetInt("Janitor Of The Year");
        }

        if (PuppetLover)
        {
            MedalWon = PlayerPrefs.GetInt("Puppet Lover");
        }

        if (Untouchable)
        {
            MedalWon = PlayerPrefs.GetInt("Untouchable");
        }

        if (ChampionOfJanitors)
        {
            MedalWon = PlayerPrefs.GetInt("Champion Of Janitors");
        }

        if (PuppetTerminator)
        {
            MedalWon = PlayerPrefs.GetInt("Puppet Terminator");
        }

        if (PuppetSlayer)
        {
            MedalWon = PlayerPrefs.GetInt("Puppet Slayer");
        }

        if (PuppetMaster)
        {
            MedalWon = PlayerPrefs.GetInt("Puppet Master");
        }

        if (LegendaryPuppeteer)
        {
            MedalWon = PlayerPrefs.GetInt("Legendary Puppeteer");
        }

        if (FilthyRich)
        {
            MedalWon = PlayerPrefs.GetInt("Filthy Rich");
        }

        if (SuperStar)
        {
            MedalWon = PlayerPrefs.GetInt("Super Star");
        }

        if (Perky)
        {
            MedalWon = PlayerPrefs.GetInt("Perky");
        }

        if (Potofgold)
        {
            MedalWon = PlayerPrefs.GetInt("Pot of gold");
        }

        if (TheWarContinues)
        {
            MedalWon = PlayerPrefs.GetInt("Conquer the studio");
        }

        if (StudioIsSparklyClean)
        {
            MedalWon = PlayerPrefs.GetInt("Studio is sparkly clean");
        }

        if (FearNoEvil)
        {
            MedalWon = PlayerPrefs.GetInt("Fear no evil");
        }

        if (WhosTheBoss)
        {
            MedalWon = PlayerPrefs.GetInt("Whos the boss");
        }

        if (SmokingHOT)
        {
            MedalWon = PlayerPrefs.GetInt("Smoking HOT");
        }

        if (MajorChaos)
        {
            MedalWon = PlayerPrefs.GetInt("Major Chaos");
        }

        if (SuperSoldier)
        {
            MedalWon = PlayerPrefs.GetInt("Super Soldier");
        }

        if (ProfessionalCleaner)
        {
            MedalWon = PlayerPrefs.GetInt("Professional Cleaner");
        }

        if (Employeeoftheyear)
        {
            MedalWon = PlayerPrefs.GetInt("Employee of the year");
        }

        if (YOURTHEBOSS)
        {
            MedalWon = PlayerPrefs.GetInt("YOUR THE BOSS");
            // Showing this medal clears the pending report flag that WinScreenSurvival checks at
            // the end of a round.
            PlayerPrefs.SetInt("Report YOUR THE BOSS", 0);
        }

        // Only exactly 1 lights the medal; 0, -1 or any other stored value leaves it faded.
        if (MedalWon == 1)
        {
            TurnOnMedal();
        }
    }

    public virtual void Main()
    {
    }
}
