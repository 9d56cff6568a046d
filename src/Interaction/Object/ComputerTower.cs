/*
 * Clickable tower with a plug state and a light sprite; when ComplexInteractionManager accepts
 * interacter id 14 on it, it shows the plugged key and the interface folder button and plays the
 * plug sound.
 */
using System;

using UnityEngine;


namespace ZENNOVEX.Interaction.Object
{
    public class ComputerTower : ClickInteraction, IPluggedObject
    {
        public bool Plugged { get; set; } = true;

        [SerializeField] private GameObject lightsSprite = null;
        [SerializeField] private GameObject pluggedUSBKey = null;
        [SerializeField] private GameObject computerUSBKeyFolderButton = null;



        public override void OnComplexInteractedById(int interacterId)
        {
            // Any other accepted interacter id has no effect here.
            if (interacterId == 14)
            {
                pluggedUSBKey.SetActive(true);
                computerUSBKeyFolderButton.SetActive(true);
                Manager.SoundEffectsManager.PlayUSBKeyPluggedClip();
            }
        }

        public void Plug()
        {
            Plugged = true;

            // Plugged changes even when the sprite reference is missing; only the light toggle is
            // skipped.
            if (lightsSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
                return;
            }

            lightsSprite.SetActive(true);
        }

        public void Unplug()
        {
            Plugged = false;

            if (lightsSprite == null)
            {
                Debug.LogError("Lamp ERROR: lightSprite has not been referenced.");
                return;
            }

            lightsSprite.SetActive(false);
        }
    }
}
