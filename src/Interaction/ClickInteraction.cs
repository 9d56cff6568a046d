/*
 * Base for objects used by a single mouse click: a click calls Interact(null), which
 * SimpleInteraction treats as a simple interaction under the stricter cursor checks.
 */
using UnityEngine;


namespace ZENNOVEX.Interaction
{
    public abstract class ClickInteraction : SimpleInteraction
    {
        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) return;

            base.Interact(interacter);
        }

        private void OnMouseDown()
        {
            Interact(null);
        }
    }
}
