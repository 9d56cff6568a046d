/*
 * Blurs or unblurs the view behind a focused element by fading a white overlay together with a
 * depth-of-field fade. The overlay always uses the serialized fadeDuration and whiteScreenAlpha.
 * The duration argument only times the depth-of-field fade, so the two can finish at different
 * moments.
 */
using UnityEngine;

using ZENNOVEX.Tools;

using RenveDex;
using RenveDex.Mathematics;

namespace ZENNOVEX.Manager
{
    public class BlurredScreenManager : Singleton<BlurredScreenManager>
    {
        [SerializeField] private float fadeDuration = 1f;
        [SerializeField] private float whiteScreenAlpha = 0.3f;
        [SerializeField] private EasingCurve easingCurve = EasingCurve.SineInOut;

        [SerializeField] private CanvasGroupFade whiteScreenCanvasGroupFade = null;

        #region Static Methods

        public static void BlurBackground(float duration = 1f)
        {
            // For example, BlurBackground(0.15f) still fades the overlay over fadeDuration (1
            // second by default) while the depth of field changes in 0.15 seconds.
            Instance.whiteScreenCanvasGroupFade.FadeIn(Instance.fadeDuration, Instance.whiteScreenAlpha,
                                                        Instance.easingCurve);

            PostProcessController.Instance.FadeDepthOfFieldToValues(0.1f, 0.1f, 50f, duration, Instance.easingCurve);
        }

        public static void UnblurBackground(float duration = 1f)
        {
            Instance.whiteScreenCanvasGroupFade.FadeOut(Instance.fadeDuration,Instance.easingCurve);

            // This is the same call as in BlurBackground with larger first two values and the same
            // third value, so it returns depth of field to its unblurred setting.
            PostProcessController.Instance.FadeDepthOfFieldToValues(10f, 10f, 50f, duration, Instance.easingCurve);
        }

        #endregion
    }
}
