/*
 * Implements a draggable lamp that switches its light off while it is being dragged. A drop on id
 * 6 hides it and starts George's throw; any other drop snaps it back with the failed-release
 * sound.
 */
using ZENNOVEX.Manager;
using UnityEngine;

namespace ZENNOVEX.Interaction.Object
{
    public class ThrowableLamp : DragAndDropInteraction
    {
        [SerializeField] private GameObject lampLight = null;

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

        protected override void Update()
        {
            base.Update();

            // The light is switched off every frame during a drag and is not turned back on after
            // a snap-back.
            if (beingDragged)
            {
                lampLight.SetActive(false);
            }
        }

        #endregion
    }
}
