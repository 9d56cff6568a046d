/*
 * Draggable chair that starts blocked: Start adds an interaction blocker, so it cannot be picked
 * up until AllowInteraction removes it and enables the collider. Dropped on the interaction with
 * id 6 it hides itself and is passed to GeorgeManager.ThrowObjectAtPrinter; on any other target it
 * snaps back with the fail sound.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction.Object
{
    public class Chair : DragAndDropInteraction
    {
        protected override void OnInteractedSomething(int interactedId)
        {
            if (interactedId == 6)
            { 
                gameObject.SetActive(false);
                GeorgeManager.ThrowObjectAtPrinter(this);
            }
            else
            {
                SetBackToInitialPositionAndRotation();
                SoundEffectsManager.PlayDraggedObjectFailReleaseClip();
            }
        }

        public void AllowInteraction()
        {
            RemoveInteractionBlocker();
            InteractionCollider.enabled = true;
        }

        protected override void Start()
        {
            base.Start();
            AddInteractionBlocker();
        }
    }
}
