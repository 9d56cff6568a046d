/*
 * Clickable board that shows a zoomed view: Interact fades the zoomed canvas in, blurs the
 * background and enters LookingAtZoomedElement, a state in which CanBeInteracted refuses every
 * interaction. HideBoard reverses the blur and fade but does not change the game state.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;
using ZENNOVEX.Tools;


namespace ZENNOVEX.Interaction.Object
{
    public class CorkBoard : ClickInteraction
    {
        [SerializeField] private CanvasGroupFade corkBoardZoomed = null;



        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) return;

            base.Interact(interacter);

            corkBoardZoomed.FadeIn(1.0f, 1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
            BlurredScreenManager.BlurBackground(1.0f);
            GameStateManager.TransitionToState(GameStateManager.E_GameState.LookingAtZoomedElement);
            SoundEffectsManager.PlayZoomedPictureClip();
        }

        public void HideBoard()
        {
            BlurredScreenManager.UnblurBackground(1.0f);
            corkBoardZoomed.FadeOut(1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
        }
    }
}
