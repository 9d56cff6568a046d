/*
 * Implements a draggable pencil box: a drop on id 6 hides it and starts George's throw; any other
 * drop snaps it back with the failed-release sound.
 */
using ZENNOVEX.Manager;
using UnityEngine;

namespace ZENNOVEX.Interaction.Object
{
    public class PencilBox : DragAndDropInteraction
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
