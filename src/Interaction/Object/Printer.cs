/*
 * Drives the printer click behaviour by stage: George hits it in stage 0, removes its paper once
 * in stages 1 and 2, and the printer starts shaking when stage 3 begins. Clicks are ignored during
 * the DragAndDrop state. OnExtinguisherHit ends the sequence with an explosion, a delayed victory,
 * a stopped printer behaviour, silenced screams and faded music.
 */
using UnityEngine;

using ZENNOVEX.Manager;
using ZENNOVEX.Tools;
using ZENNOVEX.Misc;

namespace ZENNOVEX.Interaction.Object
{
    public class Printer : ClickInteraction
    {
        [SerializeField] private Sprite noPaperSprite = null;
        [SerializeField] private GameObject explosionPrefab = null;
        [SerializeField] private Sprite brokenSprite = null;

        /// <summary>
        /// This counts only stage-0 clicks and has no upper bound, so each click asks for the next
        /// HitPrinter animation index.
        /// </summary>
        private int stage0HitCounter = 0;

        private bool paperRemoved = false;

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            // Clicks are dropped while an object is being dragged, so a drop on the printer does
            // not also count as a click.
            if (!CanBeInteracted(interacter == null) || GameStateManager.GetCurrentGameState() == GameStateManager.E_GameState.DragAndDrop) { return; }
            base.Interact(interacter);

            InteractAccordingToCurrentStage(StageManager.GetCurrentStage());

            // Because && binds tighter than ||, this reads as "stage 0, or stage 1 with the paper
            // still in". Since paperRemoved is already set by this point, the click that removes
            // the paper shows no feedback.
            if (StageManager.GetCurrentStage() == 0 || StageManager.GetCurrentStage() == 1 && !paperRemoved)
            {
                ShowInteractabilityFeedback();
            }
        }

        public void OnExtinguisherHit()
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);

            GeorgeManager.TriggerVictoryAnimationDelayed();

            Singleton<PrinterBehaviourManager>.Instance.Stop();

            SoundEffectsManager.StopScreamsSource();
            MusicManager.FadeOutMusic(0.3f, RenveDex.Mathematics.EasingCurve.Linear);

            // Without a broken sprite, the printer is deactivated instead; with one, it stays
            // visible and its shake is set to zero.
            if (brokenSprite)
            {
                InteractionSpriteRenderer.sprite = brokenSprite;
                GetComponent<ConstantShaker>().SetTrauma(0f);
                return;
            }

            gameObject.SetActive(false);
        }

        public void RemovePaper()
        {
            InteractionSpriteRenderer.sprite = noPaperSprite;
        }

        #endregion

        #region Inherited Methods

        protected override void OnMouseEnter()
        {
            // This is the same condition as in Interact, so the hover feedback matches the stages
            // where a click still does something.
            if (StageManager.GetCurrentStage() == 0 || StageManager.GetCurrentStage() == 1 && !paperRemoved)
            {
                base.OnMouseEnter();
            }
        }

        protected override void OnRelatedStageBegan()
        {
            base.OnRelatedStageBegan();

            if(StageManager.GetCurrentStage() == 3)
            {
                GetComponent<ConstantShaker>().SetTrauma(0.4f);
            }
        }

        #endregion

        #region Miscalleanous Methods

        private void InteractAccordingToCurrentStage(int stage)
        {
            switch (stage)
            {
                case 0:
                    // For example, the first click sends index 0, so the trigger is "HitPrinter0",
                    // and the second click sends "HitPrinter1".
                    stage0HitCounter++;
                    GeorgeManager.HitPrinter(stage0HitCounter - 1);
                    break;
                case 1:
                case 2:
                    // The flag makes paper removal happen once across stages 1 and 2; later clicks
                    // in those stages do nothing.
                    if (!paperRemoved)
                    {
                        GeorgeManager.RemovePaperFromPrinter();
                        paperRemoved = true;
                    }
                    break;
            }
        }

        #endregion
    }
}
