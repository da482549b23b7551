/*
 * Fades a sprite out over time. Update adds frame time and, once secondsStartDisappear has passed,
 * sets alpha falling linearly from 1 to 0 at secondsDuration, capped by maxAlpha.
 */
using UnityEngine;

public class SpriteRendererDisappearScript : MonoBehaviour
{
  public float maxAlpha;
  float secondsElapsed;
  float secondsStartDisappear;
  float secondsDuration;

  SpriteRenderer sr;

  public bool HasFinished
  {
    get
    {
      return secondsElapsed >= secondsDuration;
    }
  }

  /// <summary>
  /// Alpha is 1 - (elapsed - start) / (duration - start), clamped to 0..1. For example, duration 3,
  /// start 1 and elapsed 2 give 1 - 1/2 = 0.5.
  /// </summary>
  float CalcAlpha()
  {
    float fadeDuration = secondsDuration - secondsStartDisappear;
    float elapsedSinceFadeStart = fadeDuration - (secondsDuration - secondsElapsed);
    float newAlpha = 1 - (elapsedSinceFadeStart / fadeDuration);

    if (newAlpha > 1)
      newAlpha = 1;
    if (newAlpha < 0)
      newAlpha = 0;

    return newAlpha;
  }

  void Start()
  {
  }

  void Update()
  {
    secondsElapsed += Time.deltaTime;

    if (secondsElapsed >= secondsStartDisappear)
    {
      float newAlpha = CalcAlpha();

      // Alpha stops at 0 after secondsDuration, so the sprite ends fully transparent.
      if (newAlpha >= 0)
      {
        RefreshSpriteColor();
      }
    }
  }

  public void RefreshSpriteColor()
  {
    float newAlpha = CalcAlpha();

    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, newAlpha > maxAlpha ? maxAlpha : newAlpha);
  }

  public void Init(float secondsDuration, float secondsStartDisappear)
  {
    if (sr == null)
      sr = GetComponent<SpriteRenderer>();

    // Init resets maxAlpha to 1, so a cap set before Init is lost.
    maxAlpha = 1;
    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);

    secondsElapsed = 0f;
    this.secondsDuration = secondsDuration;
    this.secondsStartDisappear = secondsStartDisappear;
  }
}
