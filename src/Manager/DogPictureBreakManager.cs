/*
 * Runs the two timed sequences around the dog picture breaking. TriggerBreakCutscene silences
 * screams and music, pauses the printer behaviour and sends the breaking paper in.
 * OnPictureTouchedByPaper then plays the hit, breaks the picture, and shows a blurred close-up
 * before George turns angry. Both coroutines run on the singleton instance.
 */
using System.Collections;
using UnityEngine;

using RenveDex;

using ZENNOVEX.Tools;
using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Misc;

namespace ZENNOVEX.Manager
{
    public class DogPictureBreakManager : Singleton<DogPictureBreakManager>
    {
        [SerializeField] private DogPicture dogPicture = null;
        [SerializeField] private PaperBreakingDogPicture breakingPaper = null;
        [SerializeField] private CanvasGroupFade cutsceneCanvasFade = null;
        [SerializeField] private Animator pictureAnimator = null;

        [SerializeField] private ConstantShaker printerShake = null;

        #region Static Methods

        public static void TriggerBreakCutscene()
        {
            SoundEffectsManager.StopScreamsSource();
            MusicManager.FadeOutMusic(1f, RenveDex.Mathematics.EasingCurve.SineInOut);

            Instance.StartCoroutine(Instance.BreakCutscene());
        }

        public static void OnPictureTouchedByPaper()
        {
            SoundEffectsManager.PlayDogPictureHitClip();

            Instance.dogPicture.TriggerBreakAnimation();

            Instance.StartCoroutine(Instance.UICutscene());
        }

        #endregion

        #region Miscellaneous Methods

        private IEnumerator BreakCutscene()
        {
            // Printer shaking stops for the cutscene and is restored to 0.4 once it ends.
            printerShake.SetTrauma(0f);

            // The callback sets the scream volume before replaying the screams, so the screams
            // resume at half volume when the pause ends.
            Singleton<PrinterBehaviourManager>.Instance.PauseForSeconds(5.7f, () =>
            {
                Singleton<SoundEffectsManager>.Instance.ScreamsSource.volume = 0.5f;
                SoundEffectsManager.PlayScreamsSource();
            });

            GameStateManager.TransitionToState(GameStateManager.E_GameState.AnimationRunning);

            yield return new WaitForSeconds(0.6f);

            GeorgeManager.TriggerBaseIdle();

            Instance.breakingPaper.gameObject.SetActive(true);
            Instance.breakingPaper.GetComponent<Animator>().SetTrigger("BreakDogPicture");

            // The shake returns 5.6 seconds after the start (0.6 + 5), shortly before the
            // 5.7-second pause request runs out.
            yield return new WaitForSeconds(5f);

            printerShake.SetTrauma(0.4f);
        }

        /// <summary>
        /// The timeline after the touch runs as follows: the overlay fades in at 1 second, the
        /// picture Break trigger fires at 2 seconds, the overlay fades out at 4 seconds, and
        /// GoAngry fires at 4.4 seconds.
        /// </summary>
        private IEnumerator UICutscene()
        {
            yield return new WaitForSeconds(1f);

            cutsceneCanvasFade.FadeIn(0.15f, 1f, RenveDex.Mathematics.EasingCurve.SineInOut);
            BlurredScreenManager.BlurBackground(0.15f);

            yield return new WaitForSeconds(1f);

            pictureAnimator.SetTrigger("Break");

            // These are two one-second waits in a row, giving two seconds between the break
            // trigger and the fade-out.
            yield return new WaitForSeconds(1f);

            yield return new WaitForSeconds(1f);

            cutsceneCanvasFade.FadeOut(0.4f, RenveDex.Mathematics.EasingCurve.SineInOut);
            BlurredScreenManager.UnblurBackground(0.15f);

            yield return new WaitForSeconds(0.4f);

            GeorgeManager.GoAngry();
        }

        #endregion
    }
}
