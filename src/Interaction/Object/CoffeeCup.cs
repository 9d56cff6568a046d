/*
 * Draggable cup that, when dropped on the interaction with id 6, calls
 * GeorgeManager.ShedCoffeeOnPrinter, makes the referenced phone ring with a 5.0 delay, notifies
 * PhoneDialManager and hides itself.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction.Object
{
    public class CoffeeCup : DragAndDropInteraction
    {
        [SerializeField] private Phone phone = null;



        protected override void OnInteractedSomething(int interactedId)
        {
            // Other targets leave the cup where it was dropped, since DragAndDropInteraction snaps
            // back only when nothing is below.
            if (interactedId == 6)
            {
                GeorgeManager.ShedCoffeeOnPrinter();
                phone.RingDelayed(5.0f);
                PhoneDialManager.OnCoffeeShed();
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Enables the collider when a related stage begins and refreshes the stage flag through
        /// UpdateInteractability.
        /// </summary>
        protected override void OnRelatedStageBegan()
        {
            base.OnRelatedStageBegan();

            InteractionCollider.enabled = true;
            UpdateInteractability();
        }
    }
}
