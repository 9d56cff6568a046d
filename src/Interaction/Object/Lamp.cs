/*
 * Implements a desk lamp whose clicks toggle its light child while the lamp is plugged. As an
 * IPluggedObject, it is driven by ElectricalOutlet. Unplug forces the light off, while Plug only
 * re-enables clicking and leaves the light off until the next click.
 */
using UnityEngine;

using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class Lamp : ClickInteraction, IPluggedObject
    {
        public bool Plugged { get; set; } = true;

        [SerializeField] private GameObject lightSprite = null;

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) { return; }
            base.Interact(interacter);

            if(lightSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
            }
            else
            {
                // A click flips the light between on and off, so two clicks return it to its
                // starting state.
                lightSprite.SetActive(!lightSprite.activeSelf);
            }

            ShowInteractabilityFeedback();

            SoundEffectsManager.PlayLampOnOffClip(0.7f);
        }

        #endregion

        #region Inherited Methods
        public override bool CanBeInteractedAdditionalConditions()
        {
            // This is reported as the lamp's extra interaction condition, so an unplugged lamp
            // gives false here.
            return Plugged;
        }

        public void Plug()
        {
            Plugged = true;
        }

        public void Unplug()
        {
            Plugged = false;

            if (lightSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
            }
            else
            {
                // The light stays off after a later Plug call, because Plug does not touch it.
                lightSprite.SetActive(false);
            }
        }

        #endregion
    }
}
