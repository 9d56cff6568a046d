/*
 * Makes George break his idle pose at random intervals, but only while the game is in one of four
 * calm states and the last stage has not begun.
 */
using ZENNOVEX.Manager;
using UnityEngine;

namespace ZENNOVEX.George
{
    public class GeorgeIdleBreak : MonoBehaviour
    {
        [SerializeField] private float minIdleBreakWait = 5f;

        [SerializeField] private float maxIdleBreakWait = 10f;

        private float idleBreakWaitTimer;

        private float nextIdleBreak;

        public void ResetIdleBreakTimer()
        {
            idleBreakWaitTimer = 0;
        }

        private void Start()
        {
            // The first wait is drawn once here, and later waits are redrawn after each break.
            nextIdleBreak = Random.Range(minIdleBreakWait, maxIdleBreakWait);
        }

        private void Update()
        {
            if (StageManager.GetCurrentStage() == 3)
            {
                return;
            }

            // In any other state the timer is paused rather than cleared, so time already counted
            // carries over.
            if (GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.Idle &&
                GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.DragAndDrop &&
                GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.LookingAtZoomedElement &&
                GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.PhoneDialOpen)
            {
                return;
            }

            idleBreakWaitTimer += Time.deltaTime;
            // With nextIdleBreak at 7.3 and about 60 frames per second, the break fires roughly
            // 438 frames after the last reset.
            if (idleBreakWaitTimer > nextIdleBreak)
            {
                GeorgeManager.BreakIdle();
                ResetIdleBreakTimer();
                nextIdleBreak = Random.Range(minIdleBreakWait, maxIdleBreakWait);
            }
        }
    }
}
