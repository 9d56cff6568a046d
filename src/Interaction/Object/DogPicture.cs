/*
 * Clickable picture with the same zoom behaviour as the cork board, plus a break sequence:
 * TriggerBreakAnimation fires the Animator's Break trigger, OnPictureBroken informs GeorgeManager
 * and OnPictureBrokenAnimationOver enables the last stage's big objects through StageManager.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;
using ZENNOVEX.Tools;


namespace ZENNOVEX.Interaction.Object
{
    public class DogPicture : ClickInteraction
    {
        [SerializeField] private CanvasGroupFade dogPictureZoomed = null;
        [SerializeField] private Animator dogPictureAnimator = null;



        public override bool CanBeInteractedAdditionalConditions()
        {
            return GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.AnimationRunning;
        }

        /// <summary>
        /// Like HideBoard on the cork board, this leaves the game state unchanged.
        /// </summary>
        public void HidePicture()
        {
            BlurredScreenManager.UnblurBackground(1.0f);
            dogPictureZoomed.FadeOut(1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
        }

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) return;
            
            base.Interact(interacter);

            dogPictureZoomed.FadeIn(1.0f, 1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
            BlurredScreenManager.BlurBackground(1.0f);
            GameStateManager.TransitionToState(GameStateManager.E_GameState.LookingAtZoomedElement);
            SoundEffectsManager.PlayZoomedPictureClip();
        }

        public void OnPictureBroken()
        {
            GeorgeManager.OnDogPictureBroken();
        }

        public void OnPictureBrokenAnimationOver()
        {
            StageManager.EnableLastStageBigObjects();
        }

        public void TriggerBreakAnimation()
        {
            // Fires the "Break" trigger on the referenced Animator.
            dogPictureAnimator.SetTrigger("Break");
        }
    }
}
