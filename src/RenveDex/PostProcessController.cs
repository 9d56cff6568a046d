using System.Collections;
using RenveDex.Mathematics;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace RenveDex
{
  /// <summary>
  /// Fades the post-processing depth of field, which blurs the background.
  /// </summary>
  public class PostProcessController : MonoBehaviour
  {
    public static PostProcessController Instance;

    [SerializeField] private DepthOfField depthOfField;

    private Coroutine fade;

    /// <summary>
    /// Eases the three values from where they are to the given ones; a duration of 0 sets them at once.
    /// </summary>
    public void FadeDepthOfFieldToValues(float focusDistance, float aperture, float focalLength, float duration, EasingCurve curve)
    {
      if (fade != null)
        StopCoroutine(fade);

      fade = StartCoroutine(FadeCoroutine(focusDistance, aperture, focalLength, duration, curve));
    }

    private IEnumerator FadeCoroutine(float focusDistance, float aperture, float focalLength, float duration, EasingCurve curve)
    {
      float initialFocusDistance = depthOfField.focusDistance;
      float initialAperture = depthOfField.aperture;
      float initialFocalLength = depthOfField.focalLength;

      for (float t = 0; t < duration; t += Time.deltaTime)
      {
        float e = Easing.Ease(curve, t / duration);
        depthOfField.focusDistance = initialFocusDistance + (focusDistance - initialFocusDistance) * e;
        depthOfField.aperture = initialAperture + (aperture - initialAperture) * e;
        depthOfField.focalLength = initialFocalLength + (focalLength - initialFocalLength) * e;
        yield return null;
      }

      depthOfField.focusDistance = focusDistance;
      depthOfField.aperture = aperture;
      depthOfField.focalLength = focalLength;
      fade = null;
    }

    private void Awake()
    {
      Instance = this;
    }
  }
}
