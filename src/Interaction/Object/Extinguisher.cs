/*
 * Implements a draggable extinguisher that starts hidden and cannot be hit until Show turns on its
 * sprite and every listed collider. Dropping it on the target with id 6 hides it and hands it to
 * GeorgeManager.ThrowObjectAtPrinter. Any other drop snaps it back and plays the failed-release
 * sound.
 */
using UnityEngine;

using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class Extinguisher : DragAndDropInteraction
    {
        [SerializeField] private Collider2D[] colliders = null;

        protected override void Start()
        {
            base.Start();

            InteractionSpriteRenderer.enabled = false;

            foreach (Collider2D col in colliders)
            {
                col.enabled = false;
            }
        }

        #region Public Methods

        public void Show()
        {
            InteractionSpriteRenderer.enabled = true;

            foreach (Collider2D col in colliders)
            {
                col.enabled = true;
            }
        }

        #endregion

        #region Inherited Methods

        protected override void OnInteractedSomething(int interactedId)
        {
            // For example, a drop on id 6 deactivates the object before George's throw trigger is
            // set, so the dragged copy disappears as the throw begins.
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
