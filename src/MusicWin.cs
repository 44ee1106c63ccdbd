using System;
using UnityEngine;

/// <summary>
/// The win screen's music; WinScreenSurvival holds it in WinMusic and calls nothing on it.
/// </summary>
[Serializable]
public class MusicWin : MonoBehaviour
{
}
