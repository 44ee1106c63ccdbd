using System;
using UnityEngine;

/// <summary>
/// The win screen's fading sprite; WinScreenSurvival holds it in FadeSprite and calls nothing on it.
/// </summary>
[Serializable]
public class cf : MonoBehaviour
{
}
