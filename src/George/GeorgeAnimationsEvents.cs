/*
 * Exposes public methods, each taking no argument or one, that relay George's moments to the
 * game's static managers, so a caller on this object can trigger music, sounds, camera shake,
 * stage changes and printer behaviour. Most forward to a single call: OnGeorgeHitPrinter2 also
 * fades the office ambience, and OnPaperRemove pauses the printer manager, removes the paper and
 * plays a clip. No state is held here.
 */
using ZENNOVEX.Computer;
using ZENNOVEX.Manager;
using ZENNOVEX.Misc;
using ZENNOVEX.Tools;
using UnityEngine;

namespace ZENNOVEX.George
{
    public class GeorgeAnimationsEvents : MonoBehaviour
    {
        public void IncreasePaperPlanesRate(float planesOffsetDecrement)
        {
            PrinterBehaviourManager.IncreasePaperPlanesRate(planesOffsetDecrement);
        }

        public void GetBackToInitialPosition(float delay)
        {
            GeorgeManager.GetBackToInitialPosition(delay);
        }

        public void METAL()
        {
            MusicManager.PlayMusic(2, 0.6f);
        }

        public void GoneAngry()
        {
            // Returning to Idle hands control back to systems that only run in calm states, such
            // as GeorgeIdleBreak.
            GameStateManager.TransitionToState(GameStateManager.E_GameState.Idle);
        }

        public void OnCoffeeShed()
        {
            SoundEffectsManager.PlayCoffeeShedClip();
        }

        public void OnGeorgeTapPrinter()
        {
            SoundEffectsManager.PlayGeorgeTapPrinterClip();
        }

        public void OnGeorgeHitPrinter1()
        {
            SoundEffectsManager.PlayGeorgeHitPrinter1Clip();
        }

        public void OnGeorgeHitPrinter2()
        {
            SoundEffectsManager.PlayGeorgeHitPrinter2Clip();
            // The hit sound plays first, then StageManager starts fading the office ambience.
            StageManager.FadeOutOfficeAmbience();
        }

        public void OnPaperRemove()
        {
            // Stop everything else from happening for now
            PrinterBehaviourManager.Instance.PauseForSeconds(2.2f);

            PrinterBehaviourManager.Instance.Printer.RemovePaper();
            SoundEffectsManager.PlayGeorgeRemovePaperClip();
        }

        public void OnThirdHit()
        {
            PrinterBehaviourManager.Instance.PauseAfterThirdHit(1.5f);
        }

        public void OnVictoryAnimationOver()
        {
            OutroManager.DisplayOutroScreen();
        }

        public void ReleaseThrownObject(int id)
        {
            // The id is passed through unchanged, and ThrownObject decides which object it
            // selects.
            ThrownObject.TriggerThrownAnimation(id);
        }

        public void ShakeCamera(float trauma)
        {
            CameraShakeManager.AddTrauma(trauma);
        }

        public void TriggerNextStage()
        {
            StageManager.GoToNextStage();
        }
    }
}
