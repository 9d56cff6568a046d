using System;
using UnityEngine;

namespace RenveDex
{
  /// <summary>
  /// Trauma-based shake: the offset grows with the trauma, and the trauma decays over time.
  /// </summary>
  public class Shake
  {
    [Serializable]
    public struct ShakeSettings
    {
      public float MaxOffset;
      public float MaxAngle;
      public float TraumaDecay;
      public float TraumaExponent;

      public static ShakeSettings Default
      {
        get { return new ShakeSettings { MaxOffset = 0.5f, MaxAngle = 5f, TraumaDecay = 1f, TraumaExponent = 2f }; }
      }
    }

    private ShakeSettings settings;
    private float trauma;

    public Shake(ShakeSettings settings)
    {
      this.settings = settings;
    }

    /// <summary>
    /// Trauma stays within 0 and 1.
    /// </summary>
    public void AddTrauma(float trauma)
    {
      SetTrauma(this.trauma + trauma);
    }

    public void SetTrauma(float trauma)
    {
      this.trauma = Mathf.Clamp01(trauma);
    }

    /// <summary>
    /// Returns this frame's offset along the transform's own axes, or null when there is no
    /// trauma left; each call decays the trauma by the frame's duration.
    /// </summary>
    public Tuple<Vector3, Quaternion> Evaluate(Transform transform)
    {
      if (trauma <= 0f)
        return null;

      float shake = Mathf.Pow(trauma, settings.TraumaExponent);
      Vector3 offset = (transform.right * UnityEngine.Random.Range(-1f, 1f) + transform.up * UnityEngine.Random.Range(-1f, 1f)) * (settings.MaxOffset * shake);
      Quaternion rotation = Quaternion.Euler(0f, 0f, settings.MaxAngle * shake * UnityEngine.Random.Range(-1f, 1f));

      SetTrauma(trauma - settings.TraumaDecay * Time.deltaTime);

      return new Tuple<Vector3, Quaternion>(offset, rotation);
    }
  }
}
