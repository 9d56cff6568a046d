/*
 * Implements a clickable trashcan that opens a zoomed paper view. A click fades the paper in,
 * blurs the background, enters the LookingAtZoomedElement state and plays two sounds. HidePicture
 * reverses the fade and blur but leaves the game state for its caller to change.
 */
using UnityEngine;

using RenveDex.Mathematics;

using ZENNOVEX.Tools;
using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class Trashcan : ClickInteraction
    {
        [SerializeField] private CanvasGroupFade trashcanPaperZoomed = null;

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) { return; }
            base.Interact(interacter);

            // The paper fades to full alpha over one second, matching the one-second blur.
            trashcanPaperZoomed.FadeIn(1f, 1f, EasingCurve.SineInOut);
            BlurredScreenManager.BlurBackground(1f);
            GameStateManager.TransitionToState(GameStateManager.E_GameState.LookingAtZoomedElement);

            SoundEffectsManager.PlayZoomedPictureClip(1f);
            SoundEffectsManager.PlayTrashcanSearchedClip(1f);
        }

        public void HidePicture()
        {
            BlurredScreenManager.UnblurBackground(1f);
            // No state transition happens here, so the game stays in LookingAtZoomedElement unless
            // another call changes it.
            trashcanPaperZoomed.FadeOut(1f, EasingCurve.SineInOut);
        }

        #endregion
    }
}
