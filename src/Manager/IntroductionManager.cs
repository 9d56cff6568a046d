/*
 * Plays the opening sequence when the scene starts. It puts the game in the Introduction state and
 * sets depth of field at once, then a coroutine waits one second and fades out the gray screen. At
 * the end it moves to Idle and starts stage 0; leaving Introduction is also what unpauses the
 * printer spawner.
 */
using System.Collections;
using UnityEngine;
using RenveDex;
using RenveDex.Mathematics;

namespace ZENNOVEX.Manager
{
    public class IntroductionManager : MonoBehaviour
    {
        //serializeds privates
        [SerializeField] private CanvasGroup grayScreenCanvasGroup;

        //UNITY/////////////////////////
        private void Start()
        {
            GameStateManager.TransitionToState(GameStateManager.E_GameState.Introduction);
            // The fourth argument is 0 here, while the later call passes 2 alongside a two-second
            // fade.
            PostProcessController.Instance.FadeDepthOfFieldToValues(0.1f, 0.1f, 50, 0, EasingCurve.Linear);
            StartCoroutine(IntroductionFade());
        }

        /////////////////////////UNITY

        //PRIVATES//////////////////////
        private IEnumerator IntroductionFade()
        {
            yield return new WaitForSeconds(1);
            PostProcessController.Instance.FadeDepthOfFieldToValues(10, 10, 50, 2, EasingCurve.SineInOut);
            // t grows by half the frame time, so the fade lasts about two seconds. At 60 fps that
            // is about 120 frames, with alpha going from 1 to 0.
            for (float t = 0; t < 1; t += Time.deltaTime / 2)
            {
                grayScreenCanvasGroup.alpha = 1 - Easing.Ease(EasingCurve.SineInOut, t);
                yield return null;
            }

            // The loop stops while t is still just under 1, so alpha is set to exactly 0 here.
            grayScreenCanvasGroup.alpha = 0;
            GameStateManager.TransitionToState(GameStateManager.E_GameState.Idle);
            StageManager.StartStage0();
        }
        //////////////////////PRIVATES
    }

}
