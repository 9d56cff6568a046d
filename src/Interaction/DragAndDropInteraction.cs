/*
 * Lets an object be picked up with the mouse, follow the cursor and be dropped onto another
 * interaction. A mouse press starts the drag if the object is usable, raises its sorting order and
 * switches the game to the DragAndDrop state; Update then moves it to the mouse each frame. While
 * dragging, 2D trigger contacts record the interaction underneath, outlined when
 * ComplexInteractionManager accepts the pair. On release the target is interacted with and the
 * subclass is told through OnInteractedSomething, or with no target the object snaps back to the
 * pose captured in Start; either way the game returns to Idle.
 */
using UnityEngine;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction
{
    public abstract class DragAndDropInteraction : SimpleInteraction
    {
        /// <summary>
        /// Set only between a successful OnMouseDown and the next OnMouseUp; it gates Update, the
        /// trigger handlers and OnMouseExit.
        /// </summary>
        protected bool beingDragged;

        private Vector3 initialPosition;
        private Quaternion initialRotation;
        private int initialSortingOrder;
        /// <summary>
        /// Last usable interaction the dragged object touched; null when nothing is below.
        /// </summary>
        private SimpleInteraction interactionBelow;

        

        /// <summary>
        /// Called after a drop onto a target with that target's id; the object stays where it was
        /// dropped unless the override moves it.
        /// </summary>
        protected virtual void OnInteractedSomething(int interactedId)
        {
            // Should be overriden.
        }

        /// <summary>
        /// Keeps the outline on while this object is dragged, even when the cursor leaves its
        /// collider.
        /// </summary>
        protected override void OnMouseExit()
        {   
            if (!beingDragged)
            {
                HideInteractabilityFeedback();
            }
        }

        protected void PlaceInFront()
        {
            var SpriteRenderer = InteractionSpriteRenderer;
            // Adds 100 to the current order; SetToInitialSortingOrder restores the exact value
            // captured in Start rather than subtracting.
            SpriteRenderer.sortingOrder += 100;
        }

        protected void SetToInitialSortingOrder()
        {
            var SpriteRenderer = InteractionSpriteRenderer;
            SpriteRenderer.sortingOrder = initialSortingOrder;
        }

        protected void SetBackToInitialPositionAndRotation()
        {
            Transform.position = initialPosition;
            Transform.rotation = initialRotation;

            HideInteractabilityFeedback();
            SetToInitialSortingOrder();
        }



        private void OnMouseDown()
        {
            if (CanBeInteracted(true))
            {
                beingDragged = true;

                ShowOutline();
                PlaceInFront();
                GameStateManager.TransitionToState(GameStateManager.E_GameState.DragAndDrop);
                SoundEffectsManager.PlayObjectDraggedClip();
            }
        }

        private void OnMouseUp()
        {
            if (!beingDragged) return;

            beingDragged = false;

            if (interactionBelow != null)
            {
                // Interact(this) takes the complex path in SimpleInteraction, which acts only if
                // ComplexInteractionManager accepts the pair; OnInteractedSomething is still
                // called either way.
                interactionBelow.Interact(this);
                OnInteractedSomething(interactionBelow.GetID());
                SetToInitialSortingOrder();
                interactionBelow = null;
            }
            else
            {
                SetBackToInitialPositionAndRotation();
                SoundEffectsManager.PlayDraggedObjectFailReleaseClip();
            }

            GameStateManager.TransitionToState(GameStateManager.E_GameState.Idle);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!beingDragged) return;

            SimpleInteraction currentInteraction = other.GetComponent<SimpleInteraction>();

            // CanBeInteracted(false) skips the simple-interaction cap, so targets already clicked
            // their maximum number of times can still receive drops.
            if (currentInteraction != null && currentInteraction.CanBeInteracted(false))
            {
                interactionBelow = currentInteraction;

                // The target is kept even when the pair is not accepted; only the outline depends
                // on this check.
                if (ComplexInteractionManager.CheckComplexInteraction(interactionBelow.GetID(), GetID()))
                {
                    currentInteraction.ShowInteractabilityFeedback();
                }
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (!beingDragged) return;
            // Any collider leaving clears the recorded target, so a drop needs a fresh trigger
            // entry.
            interactionBelow?.HideInteractabilityFeedback();
            interactionBelow = null;
        }



        protected override void Start()
        {
            base.Start();

            // Captures the resting pose and sorting order that a failed drop returns to.
            initialPosition = Transform.position;
            initialRotation = Transform.rotation;
            initialSortingOrder = InteractionSpriteRenderer.sortingOrder;
        }

        protected virtual void Update()
        {
            if (!beingDragged) return;

            // Only the position follows the mouse; rotation is left as it is.
            Transform.position = MouseManager.GetMouseWorldPosition();
        }
    }
}
