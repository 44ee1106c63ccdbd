using System;
using UnityEngine;

/// <summary>
/// The round's settings that WinScreenSurvival reads: the map played and whether it was a zombie round.
/// </summary>
[Serializable]
public class GameManager : MonoBehaviour
{
    public int MapSelection = 0;

    public bool ZombieMode = false;
}
