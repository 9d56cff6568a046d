/*
 * Implements a draggable trashcan: a drop on id 6 hides it and starts George's throw, and any
 * other drop returns it to its start pose with the failed-release sound.
 */
using ZENNOVEX.Manager;
using System;
using UnityEngine;

namespace ZENNOVEX.Interaction.Object
{
    public class ThrowableTrashcan : DragAndDropInteraction
    {
        #region Inherited Methods

        protected override void OnInteractedSomething(int interactedId)
        {
            if (interactedId == 6)
            {
                gameObject.SetActive(false);
                GeorgeManager.ThrowObjectAtPrinter(this);
                return;
            }

            SetBackToInitialPositionAndRotation();
            SoundEffectsManager.PlayDraggedObjectFailReleaseClip();

        }

        #endregion
    }
}
