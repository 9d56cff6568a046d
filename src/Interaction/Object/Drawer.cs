/*
 * Keeps a drawer closed to clicks until SetAsInteractable is called. Once opened by a click, it
 * reveals the USB key on the desk, refreshes that key's interactability, and plays the open
 * animation and sound. TriggerFallAnimation plays a separate fall animation and sound.
 */
using UnityEngine;
using RenveDex.DialogueSystem;

using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class Drawer : ClickInteraction
    {
        [SerializeField] private GameObject usbKeyOnDesk = null;

        private Animator animator;

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) { return; }
            base.Interact(interacter);

            if(usbKeyOnDesk == null)
            {
                Debug.LogError("Drawer ERROR: usbKeyOnDesk has not been referenced.");
            }
            else
            {
                usbKeyOnDesk.SetActive(true);

                // The key's interactability is recomputed right after activation, so it reflects
                // the key now being shown.
                usbKeyOnDesk.GetComponent<SimpleInteraction>().UpdateInteractability();
            }

            animator.SetTrigger("Open");
            SoundEffectsManager.PlayDrawerOpenClip(1f);
        }

        public void SetAsInteractable()
        {
            // This removes the blocker added in Start; Phone.Answer is one caller.
            RemoveInteractionBlocker();
            UpdateInteractability();
        }

        public void TriggerFallAnimation()
        {
            animator.SetTrigger("Fall");
            SoundEffectsManager.PlayDrawerFallClip(1f);
        }

        #endregion

        #region Inherited Methods

        protected override void Start()
        {
            base.Start();

            // The blocker makes the drawer refuse clicks from the start of the scene until
            // SetAsInteractable removes it.
            AddInteractionBlocker();

            animator = GetComponent<Animator>();
        }

        #endregion
    }
}
