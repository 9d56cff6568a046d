/*
 * Pause menu toggled with Escape, except in the End state, or through SwitchPause. The canvas
 * alpha serves as the pause flag: 1 means paused, which freezes time, lets the canvas take input
 * and switches to Pause; 0 restores the remembered state and normal time.
 */
using UnityEngine;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Misc
{
    public class InGameMenu : MonoBehaviour
    {
        [SerializeField] private CanvasGroup canvasGroup = null;

        private GameStateManager.E_GameState lastState;



        public void SwitchPause()
        {
            // Flips alpha between 0 and 1; 0 becomes 1 when pausing.
            canvasGroup.alpha = 1.0f - canvasGroup.alpha;

            if (canvasGroup.alpha == 1.0f)
            {
                // Remembered only when pausing, so unpausing returns to the state active before
                // Pause.
                lastState = GameStateManager.GetCurrentGameState();
            }

            GameStateManager.TransitionToState(canvasGroup.alpha == 1.0f ? GameStateManager.E_GameState.Pause : lastState);

            // timeScale is 0 while paused and 1 otherwise, mirroring the alpha.
            Time.timeScale = 1.0f - canvasGroup
                                        .alpha;
            canvasGroup.interactable = canvasGroup.alpha == 1.0f;
            canvasGroup.blocksRaycasts = canvasGroup.alpha == 1.0f;
        }



        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.End)
            {
                SwitchPause();
            }
        }
    }
}
