/*
 * Controls a desk phone that can be made to ring after a delay and answered by a click, which
 * starts the call dialogue and unlocks the drawer. RingDelayed blocks the outlet, the screen and
 * the phone itself until Ring runs and lifts those blockers. Ring only starts ringing if the phone
 * is still plugged. Unplugging through the outlet cancels ringing, and plugging back in clears a
 * pending HangUp trigger.
 */
using UnityEngine;

using RenveDex.DialogueSystem;

using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    [RequireComponent(typeof(Animator), typeof(AudioSource))]
    public class Phone : ClickInteraction, IPluggedObject
    {
        public bool Plugged { get; set; } = true;

        [SerializeField] private Dialogue bossCall = null;

        [SerializeField] private Drawer drawer = null;
        [SerializeField] private ElectricalOutlet outlet = null;
        [SerializeField] private ComputerScreen screen = null;

        [SerializeField] private CanvasGroup computerInterface = null;

        private Animator animator;
        private AudioSource audioSource;

        /// <summary>
        /// True only between a successful Ring and either Answer or Unplug.
        /// </summary>
        private bool ringing;

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) { return; }

            // Answering returns before base.Interact, so the click that picks up does not run the
            // generic interaction.
            if (ringing)
            {
                Answer();
                ringing = false;
                return;
            }

            Debug.Log(GameStateManager.GetCurrentGameState());

            base.Interact(interacter);
        }

        #endregion

        #region Inherited Methods

        public override bool CanBeInteractedAdditionalConditions()
        {
            // The check needs an exact alpha of 0, so clicks are refused while the computer
            // interface is even slightly visible, including mid-fade.
            return Plugged && computerInterface.alpha == 0f;
        }

        public void Plug()
        {
            Plugged = true;

            // Unplug set HangUp; clearing it here keeps that stale trigger from firing on a later
            // transition.
            animator.ResetTrigger("HangUp");
        }

        public void RingDelayed(float delay)
        {
            outlet.AddInteractionBlocker();
            screen.AddInteractionBlocker();
            AddInteractionBlocker();

            // Invoke finds Ring by its string name, so renaming Ring silently stops the delayed
            // ring.
            Invoke("Ring", delay);
        }

        public void Ring()
        {
            // Blockers are lifted before the plugged check, so an unplugged phone still releases
            // the outlet and screen.
            RemoveInteractionBlocker();
            outlet.RemoveInteractionBlocker();
            screen.RemoveInteractionBlocker();

            if (!Plugged)
            {
                Debug.Log("Phone: can't receive ring because it is unplugged.");
                return;
            }

            ringing = true;

            animator.SetTrigger("Ring");
            audioSource.Play();
        }

        public void Unplug()
        {
            Plugged = false;
            ringing = false;

            animator.SetTrigger("HangUp");
            audioSource.Stop();
        }

        #endregion

        #region Miscalleanous Methods

        protected override void Start()
        {
            base.Start();

            animator = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
        }

        private void Answer()
        {
            // The state changes before the dialogue starts, so listeners see CallingSomeone while
            // the call dialogue opens.
            GameStateManager.TransitionToState(GameStateManager.E_GameState.CallingSomeone);
            DialogueManager.Instance.TriggerDialogue(bossCall);
            drawer.SetAsInteractable();

            animator.SetTrigger("HangUp");
            audioSource.Stop();

            RemoveInteractionBlocker();
        }

        #endregion
    }
}
