/*
 * Moves and animates George, the character who acts on the printer, and keeps the game state in
 * step with his animations. Actions that start an animation move George to a pivot, set an
 * animator trigger and switch to AnimationRunning. GetBackToInitialPosition returns him to his
 * Awake position and goes back to Idle, but only while the printer behaviour is not paused.
 */
using System.Collections;
using UnityEngine;

using ZENNOVEX.Tools;
using ZENNOVEX.Interaction;

namespace ZENNOVEX.Manager
{
    public class GeorgeManager : Singleton<GeorgeManager>
    {
        private static class Constants
        {
            public const string HitPrinterAnimatorParameterPrefix = "HitPrinter";
            public const string IdleBreakAnimatorParameter = "IdleBreak";
            public const string RemovePaperAnimatorParameter = "RemovePaper";
            public const string ShedCoffeeAnimatorParameter = "ShedCoffee";
            public const string ThrowAnimatorParameterPrefix = "Throw";

            public const string DogPictureBreakAnimatorParameter = "DogPictureBreak";
        }

        [SerializeField] private Animator georgeAnimator = null;
        [SerializeField] private Transform georgeTransform = null;
        [SerializeField] private Transform frontOfPrinterPivot = null;
        [SerializeField] private Transform sheddingCoffeePivot = null;
        [SerializeField] private Transform removePaperPivot = null;

        /// <summary>
        /// This position is captured in Awake and is the target of every return to the initial
        /// position.
        /// </summary>
        private Vector3 georgeInitialPosition;

        #region Static Methods

        public static void BreakIdle()
        {
            Instance.georgeAnimator.SetTrigger(Constants.IdleBreakAnimatorParameter);
        }

        // Note: this method triggers the onAnimationOver event called by George at the end of the animation.
        public static void GetBackToInitialPosition(float delay = 0f)
        {
            // Only an exact zero acts at once; any other value, including a tiny one, waits on a
            // coroutine.
            if(delay == 0f)
            {
                Instance.georgeTransform.position = Instance.georgeInitialPosition;
                OnAnyAnimationOver();
                return;
            }

            Instance.StartCoroutine(Instance.GetBackToInitialPositionCoroutine(delay));
        }

        public static void GoAngry()
        {
            Instance.georgeAnimator.SetTrigger("GoAngry");
        }

        public static void HitPrinter(int animationIndex)
        {
            Instance.georgeTransform.position = Instance.frontOfPrinterPivot.position;
            // The trigger name is the prefix plus the index, so index 1 sets "HitPrinter1".
            Instance.georgeAnimator.SetTrigger(Constants.HitPrinterAnimatorParameterPrefix + animationIndex);

            OnAnyAnimationTriggered();
        }

        public static void OnDogPictureBroken()
        {
            Instance.georgeAnimator.SetTrigger(Constants.DogPictureBreakAnimatorParameter);
        }

        public static void RemovePaperFromPrinter()
        {
            Instance.georgeTransform.position = Instance.removePaperPivot.position;
            Instance.georgeAnimator.SetTrigger(Constants.RemovePaperAnimatorParameter);

            OnAnyAnimationTriggered();
        }

        public static void ShedCoffeeOnPrinter()
        {
            Instance.georgeTransform.position = Instance.sheddingCoffeePivot.position;
            Instance.georgeAnimator.SetTrigger(Constants.ShedCoffeeAnimatorParameter);

            OnAnyAnimationTriggered();
        }

        public static void ThrowObjectAtPrinter(SimpleInteraction thrownObject)
        {
            // The trigger is "Throw" followed by the object's id; for example, an id of 12 sets
            // "Throw12".
            Instance.georgeAnimator.SetTrigger(Constants.ThrowAnimatorParameterPrefix + thrownObject.GetID());
            // With no delay, George is moved back immediately, and the state goes to Idle (when
            // the printer behaviour is not paused) and then straight to AnimationRunning on the
            // next line. Both transitions fire GameStateChanged, and the final state is
            // AnimationRunning.
            GetBackToInitialPosition();

            OnAnyAnimationTriggered();
        }

        public static void TriggerBaseIdle()
        {
            Instance.georgeAnimator.SetTrigger("BaseIdle");
        }

        public static void TriggerPanicIdle()
        {
            Instance.georgeAnimator.SetTrigger("Panic");
        }

        public static void TriggerVictoryAnimationDelayed()
        {
            // The method is found by its string name after 2 seconds, so renaming
            // TriggerVictoryAnimation silently breaks the victory.
            Instance.Invoke("TriggerVictoryAnimation", 2f);
        }

        #endregion

        #region Inherited Methods

        protected override void Awake()
        {
            base.Awake();

            georgeInitialPosition = georgeTransform.position;
        }

        #endregion

        #region Miscellaneous Methods

        private IEnumerator GetBackToInitialPositionCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);

            Instance.georgeTransform.position = Instance.georgeInitialPosition;
            OnAnyAnimationOver();
        }

        private static void OnAnyAnimationTriggered()
        {
            GameStateManager.TransitionToState(GameStateManager.E_GameState.AnimationRunning);
        }

        private static void OnAnyAnimationOver()
        {
            // While the printer behaviour is paused, the state is left unchanged, for example
            // staying AnimationRunning during the dog picture cutscene.
            if (!Singleton<PrinterBehaviourManager>.Instance.Paused)
            {
                GameStateManager.TransitionToState(GameStateManager.E_GameState.Idle);
            }
        }

        private void TriggerVictoryAnimation()
        {
            georgeAnimator.SetTrigger("Victory");
            SoundEffectsManager.PlayVictoryClip();
        }

        #endregion
    }
}
