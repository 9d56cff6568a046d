using System.Collections;
using UnityEngine;

using RenveDex.Mathematics;

namespace ZENNOVEX.Tools
{
    /// <summary>
    /// Eases its CanvasGroup's alpha over time. A shown group takes input, a hidden one does not.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class CanvasGroupFade : MonoBehaviour
    {
        private CanvasGroup canvasGroup;
        private Coroutine fade;

        #region Public Methods

        public void FadeIn(float duration, float alpha, EasingCurve curve)
        {
            Fade(duration, alpha, curve, true);
        }

        public void FadeOut(float duration, EasingCurve curve)
        {
            Fade(duration, 0f, curve, false);
        }

        #endregion

        #region Miscellaneous Methods

        private void Fade(float duration, float targetAlpha, EasingCurve curve, bool shown)
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }

            if (fade != null)
            {
                StopCoroutine(fade);
            }

            canvasGroup.interactable = shown;
            canvasGroup.blocksRaycasts = shown;
            fade = StartCoroutine(FadeCoroutine(duration, canvasGroup.alpha, targetAlpha, curve));
        }

        private IEnumerator FadeCoroutine(float duration, float initialAlpha, float targetAlpha, EasingCurve curve)
        {
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                canvasGroup.alpha = initialAlpha + (targetAlpha - initialAlpha) * Easing.Ease(curve, t / duration);
                yield return null;
            }

            // The loop stops short of the end, so the target is set exactly.
            canvasGroup.alpha = targetAlpha;
            fade = null;
        }

        #endregion
    }
}
