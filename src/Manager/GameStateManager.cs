/*
 * Holds the single current game state and broadcasts each change through the static
 * GameStateChanged event. Handlers receive the previous state and the new state. They run before
 * the stored state is updated, so GetCurrentGameState called inside a handler still returns the
 * previous state.
 */
using UnityEngine;

using ZENNOVEX.Tools;


namespace ZENNOVEX.Manager
{
    public class GameStateManager : Singleton<GameStateManager>
    {
        public enum E_GameState
        {
            Introduction,
            Idle,
            DragAndDrop,
            LookingAtZoomedElement,
            PhoneDialOpen,
            CallingSomeone,
            AnimationRunning,
            OnComputer,
            End,
            Pause
        }

        public delegate void GameStateChangedEventHandler(E_GameState previousState, E_GameState newState);

        public static event GameStateChangedEventHandler GameStateChanged;

        /// <summary>
        /// The game starts in Idle, not Introduction, unless some caller changes it.
        /// </summary>
        private E_GameState currentGameState = E_GameState.Idle;

        #region Static Methods

        public static E_GameState GetCurrentGameState()
        {
            return Instance.currentGameState;
        }

        public static void TransitionToState(E_GameState newState)
        {
            Debug.Log("Transition to state " + newState.ToString());

            // Transitioning to the state already current still fires the event, with both
            // arguments equal.
            GameStateChanged?.Invoke(GetCurrentGameState(), newState);

            Instance.currentGameState = newState;
        }

        #endregion

        /// <summary>
        /// The index maps by declaration order, for example 2 becomes DragAndDrop. An index outside
        /// 0 to 9 is cast to an undeclared enum value without any check.
        /// </summary>
        public void TransitionToState(int newStateIndex)
        {
            TransitionToState((E_GameState)newStateIndex);
        }
    }
}
