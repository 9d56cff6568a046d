/*
 * Clickable screen that opens a computer interface: a click fades the screen canvas in, blurs the
 * background, switches to the OnComputer state and plays a sound. HideComputerInterface undoes the
 * blur and fade but leaves the game state to its caller. Plug and Unplug set the Plugged flag and
 * toggle the light sprite, and the screen accepts clicks only while plugged.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;
using ZENNOVEX.Tools;


namespace ZENNOVEX.Interaction.Object
{
    public class ComputerScreen : ClickInteraction, IPluggedObject
    {
        public bool Plugged { get; set; } = true;

        [SerializeField] private CanvasGroupFade screenInterface = null;
        [SerializeField] private GameObject lightSprite = null;
        [SerializeField] private CanvasGroup phoneDial = null;



        public override bool CanBeInteractedAdditionalConditions()
        {
            // Also refuses clicks unless the phone dial's canvas alpha is exactly 0, so the dial
            // must be fully hidden.
            return Plugged && phoneDial.alpha == 0.0f;
        }

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) return;

            base.Interact(interacter);

            screenInterface.FadeIn(1.0f, 1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
            BlurredScreenManager.BlurBackground(1.0f);
            GameStateManager.TransitionToState(GameStateManager.E_GameState.OnComputer);
            SoundEffectsManager.PlayComputerScreenEnterClip(0.25f);
        }

        public void HideComputerInterface()
        {
            BlurredScreenManager.UnblurBackground(1.0f);
            screenInterface.FadeOut(1.0f, RenveDex.Mathematics.EasingCurve.SineInOut);
            SoundEffectsManager.PlayComputerScreenExitClip(0.17f);
        }

        public void Plug()
        {
            Plugged = true;

            // Plugged is already set before this check, so a missing sprite only skips the visual
            // change.
            if (lightSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
                return;
            }

            lightSprite.SetActive(true);
        }

        public void Unplug()
        {
            Plugged = false;

            if (lightSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
                return;
            }

            lightSprite.SetActive(false);
        }
    }
}
