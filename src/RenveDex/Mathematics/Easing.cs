using UnityEngine;

namespace RenveDex.Mathematics
{
  public enum EasingCurve
  {
    Linear,
    SineInOut
  }

  public static class Easing
  {
    /// <summary>
    /// Maps a progress t from 0 to 1 onto the curve, which also goes from 0 to 1.
    /// </summary>
    public static float Ease(EasingCurve curve, float t)
    {
      t = Mathf.Clamp01(t);

      switch (curve)
      {
        case EasingCurve.SineInOut:
          return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
        default:
          return t;
      }
    }
  }
}
