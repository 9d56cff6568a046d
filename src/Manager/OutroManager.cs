/*
 * Runs the ending through a singleton coroutine. It sets the End state and fades the gray screen
 * in over about two seconds. Next it starts music and shows each credit in turn with a pop sound,
 * waits, then hides them all. Last, it lets the gray screen take input and shows the application
 * options.
 */
using System.Collections;
using UnityEngine;
using ZENNOVEX.Tools;
using RenveDex;
using RenveDex.Mathematics;

namespace ZENNOVEX.Manager
{
    public class OutroManager : Singleton<OutroManager>
    {
        //PUBLIC METHODS//////////////////////
        public static void DisplayOutroScreen()
        {
            // The coroutine runs on the singleton, so callers need no reference to this object.
            Instance.StartCoroutine(Instance.OutroFade());
        }
        //////////////////////PUBLIC METHODS

        //SERIALIZEDS PRIVATES///////////////////////
        [SerializeField] private CanvasGroup grayScreenCanvasGroup;
        /// <summary>
        /// Credits are shown in array order.
        /// </summary>
        [SerializeField] private GameObject[] credits;
        [SerializeField] private GameObject applicationOptions;
        [SerializeField] private float pauseBetweenCredits = 1;
        /////////////////////SERIALIZEDS PRIVATES

        //PRIVATE METHODS//////////////////
        private IEnumerator OutroFade()
        {
            GameStateManager.TransitionToState(GameStateManager.E_GameState.End);
            PostProcessController.Instance.FadeDepthOfFieldToValues(0.1f, 0.1f, 50, 2, EasingCurve.SineInOut);
            bool musicPlayed = false;
            // t grows by half the frame time, so alpha rises from 0 to 1 over about two seconds.
            for (float t = 0; t < 1; t += Time.deltaTime / 2)
            {
                grayScreenCanvasGroup.alpha = Easing.Ease(EasingCurve.SineInOut, t);

                yield return null;

                if (t > 0.5f)
                {
                    if (!musicPlayed)
                    {
                        musicPlayed = true;
                    }
                }
            }

            // The loop ends with t just under 1, so alpha is set to exactly 1.
            grayScreenCanvasGroup.alpha = 1;

            yield return new WaitForSeconds(1.2f);

            MusicManager.PlayMusic(3, 0.7f);
            int creditsLength = credits.Length;
            // Each credit stays alone for pauseBetweenCredits before the next one appears. With 3
            // credits and a pause of 1, all are shown after 3 seconds and then stay up 1.5 seconds
            // more.
            for (int i = 0; i < creditsLength; i++)
            {
                credits[i].SetActive(true);
                SoundEffectsManager.PlayOutroPopupClip(1);
                yield return new WaitForSeconds(pauseBetweenCredits);
            }
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < creditsLength; i++)
            {
                credits[i].SetActive(false);
            }

            SoundEffectsManager.PlayOutroPopupClip(1);
            // The gray screen now covers the scene, so it must block raycasts and be interactable
            // for the options under it to get clicks.
            grayScreenCanvasGroup.interactable = true;
            grayScreenCanvasGroup.blocksRaycasts = true;
            applicationOptions.SetActive(true);
        }
        //////////////////////////PRIVATE METHODS
    }
}
