/*
 * Tracks the current stage as a counter starting at 0 and drives what changes as it advances,
 * through static methods over the singleton Instance. GoToNextStage raises StageChanged, then
 * picks music. At stage 3 it also sets up the last stage by disabling some interactions and
 * enabling the little throwable objects. Throw counters then unlock later beats: the third little
 * object triggers the dog picture cutscene, and the second big object drops the drawer to reveal
 * the extinguisher. The office ambience can also be faded out on request.
 */
using System.Collections;
using ZENNOVEX.Interaction;
using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Tools;
using RenveDex.Mathematics;
using UnityEngine;

namespace ZENNOVEX.Manager
{
    public class StageManager : Singleton<StageManager>
    {
        public delegate void StageChangedEventHandler(int newStageIndex);

        public static event StageChangedEventHandler StageChanged;

        [SerializeField] private SimpleInteraction[] disabledOnLastStageBegan;

        [SerializeField] private SimpleInteraction[] disabledOnLastStageSecondPhase;

        [SerializeField] private SimpleInteraction[] lastStageLittleObjects;

        [SerializeField] private SimpleInteraction[] lastStageBigObjects;

        [SerializeField] private Extinguisher extinguisher;

        [SerializeField] private Drawer drawer;

        [SerializeField] private Chair chair;

        [SerializeField] private ThrowableComputerScreen throwableScreen;

        [SerializeField] private AudioSource officeAmbiance = null;

        private int currentStage;

        private int lastStageLittleObjectsThrown;

        private int lastStageBigObjectsThrown;


        public static void MakeDrawerFallAndRevealExtinguisher()
        {
            Debug.Log("MakeDrawerFallAndRevealExtinguisher()");
            Instance.drawer.TriggerFallAnimation();
            Instance.extinguisher.gameObject.SetActive(true);
            Instance.extinguisher.Show();
        }

        /// <summary>
        /// Opens the second phase of the last stage: big throwables go on, second-phase
        /// interactions go off, and then the chair and screen are made interactive.
        /// </summary>
        public static void EnableLastStageBigObjects()
        {
            for (int i = Instance.lastStageBigObjects.Length - 1; i >= 0; i--)
            {
                Instance.lastStageBigObjects[i].gameObject.SetActive(true);
            }

            for (int i = Instance.disabledOnLastStageSecondPhase.Length - 1; i >= 0; i--)
            {
                Instance.disabledOnLastStageSecondPhase[i].gameObject.SetActive(false);
            }

            Instance.chair.AllowInteraction();
            Instance.throwableScreen.AllowInteraction();
        }

        public static void FadeOutOfficeAmbience()
        {
            Instance.StartCoroutine(Instance.FadeOutOfficeAmbienceCoroutine());
        }

        private IEnumerator FadeOutOfficeAmbienceCoroutine()
        {
            float initVolume = officeAmbiance.volume;

            // t advances by deltaTime/1.7 each frame, so the fade lasts about 1.7 seconds
            // regardless of frame rate.
            for (float t = 0f; t < 1f; t += Time.deltaTime / 1.7f)
            {
                officeAmbiance.volume = (1f - Easing.Ease(EasingCurve.SineInOut, t)) * initVolume;
                yield return null;
            }

            // The loop exits before t reaches exactly 1, so the volume is forced to 0 before
            // stopping.
            officeAmbiance.volume = 0;
            officeAmbiance.Stop();
        }

        public static int GetCurrentStage()
        {
            return Instance.currentStage;
        }

        public static void GoToNextStage()
        {
            Instance.currentStage += 1;

            // Raising an event with no subscribers would throw a NullReferenceException, hence the
            // check.
            if (StageChanged != null)
            {
                StageChanged(Instance.currentStage);
            }

            // Subscribers are notified before the music or last-stage setup runs, and stages above
            // 3 only raise the event.
            if (Instance.currentStage == 1 || Instance.currentStage == 2)
            {
                MusicManager.PlayMusic(0, 0.7f);
            }

            if (Instance.currentStage == 3)
            {
                OnLastStageBegan();
                MusicManager.PlayMusic(1, 0.762f);
            }
        }

        public static void OnLastStageBegan()
        {
            GeorgeManager.TriggerPanicIdle();

            for (int i = Instance.disabledOnLastStageBegan.Length - 1; i >= 0; i--)
            {
                Instance.disabledOnLastStageBegan[i].gameObject.SetActive(false);
            }

            for (int i = Instance.lastStageLittleObjects.Length - 1; i >= 0; i--)
            {
                Instance.lastStageLittleObjects[i].gameObject.SetActive(true);
                Instance.lastStageLittleObjects[i].GetComponent<SimpleInteraction>()?.UpdateInteractability();
            }
        }

        public static void OnLastStageBigObjectThrown()
        {
            Instance.lastStageBigObjectsThrown++;
            // Because the check is equality, only the second big throw triggers the drawer; later
            // throws keep counting without effect.
            if (Instance.lastStageBigObjectsThrown == 2)
            {
                MakeDrawerFallAndRevealExtinguisher();
            }
        }

        public static void OnLastStageLittleObjectThrown()
        {
            Instance.lastStageLittleObjectsThrown++;
            if (Instance.lastStageLittleObjectsThrown == 3)
            {
                DogPictureBreakManager.TriggerBreakCutscene();
            }
        }
        
        /// <summary>
        /// Announces stage 0 without touching currentStage, which starts at 0 by default.
        /// </summary>
        public static void StartStage0()
        {
            if (StageChanged != null)
            {
                StageChanged(0);
            }
        }
    }
}
