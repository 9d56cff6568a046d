/*
 * Implements a throwable computer screen that is blocked, hidden from interaction at Start, and
 * enabled only by AllowInteraction, which also turns on its sprite and collider. A drop on id 6
 * hides it and starts George's throw; other drops snap it back with the failed-release sound.
 */
using UnityEngine;

using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class ThrowableComputerScreen : DragAndDropInteraction
    {
        [SerializeField] private GameObject baseScreen = null;

        public void AllowInteraction()
        {
            RemoveInteractionBlocker();
            InteractionSpriteRenderer.enabled = true;
            InteractionCollider.enabled = true;
        }

        #region Inherited Methods

        protected override void Start()
        {
            base.Start();

            // This blocker is the one AllowInteraction removes; until then, the screen cannot be
            // dragged.
            AddInteractionBlocker();
        }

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
