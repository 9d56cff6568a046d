/*
 * Base component for every clickable or droppable object in the scene. It tracks whether the
 * current stage is one of relatedStages, a blocker counter and how many simple interactions
 * happened, and CanBeInteracted combines these with game states that forbid interaction and a
 * subclass hook. Interact(null) is a simple interaction that counts and raises both the C# event
 * and the inspector UnityEvent; a non-null interacter is a complex interaction that fires only
 * when ComplexInteractionManager accepts the id pair. Start caches components and subscribes to
 * StageManager and GameStateManager changes, which set the stage flag and toggle the collider;
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction
{
    [DisallowMultipleComponent]
    public abstract class SimpleInteraction : MonoBehaviour
    {
        public delegate void ComplexInteractedEventHandler(SimpleInteraction interacted, SimpleInteraction interacter);
        public delegate void SimpleInteractedEventHandler();

        [SerializeField] private int interactionId = 0;
        [Space(10)]
        [SerializeField] private int maxSimpleInteractionsCount = 99999;
        [Space(10)]
        [SerializeField] private int[] relatedStages = null;
        [Space(10)]
        [SerializeField] private int selectionOutlineWidth = 5;
        [SerializeField] private UnityEvent onSimpleInteracted = null;

        public event SimpleInteractedEventHandler OnSimpleInteracted = null;
        public event ComplexInteractedEventHandler OnComplexInteracted = null;

        /// <summary>
        /// Set in Start; subclass overrides call base.Start first so these are ready before use.
        /// </summary>
        protected Collider2D InteractionCollider = null;
        protected SpriteRenderer InteractionSpriteRenderer = null;
        protected Transform Transform = null;

        private bool currentStageIsRelated;
        /// <summary>
        /// Counter, not a flag: two adds and one remove leave 1, and the object stays blocked.
        /// </summary>
        private int interactionBlockers;
        /// <summary>
        /// Hides Component.renderer with the lookup cached in Start.
        /// </summary>
        private new Renderer Renderer;
        private int simpleInteractionsCount;



        public void AddInteractionBlocker()
        {
            interactionBlockers++;
        }

        public bool CanBeInteracted(bool byCursorOnly)
        {
            // The cursor path also enforces maxSimpleInteractionsCount; both paths need a related
            // stage and no blocker. The state checks then refuse Pause and the modal or scripted
            // states, while Idle and DragAndDrop pass.
            return ((byCursorOnly) ? currentStageIsRelated && simpleInteractionsCount < maxSimpleInteractionsCount && interactionBlockers <= 0 : currentStageIsRelated && interactionBlockers <= 0)
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.CallingSomeone
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.LookingAtZoomedElement
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.AnimationRunning
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.PhoneDialOpen
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.OnComputer
                && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.Pause
                && CanBeInteractedAdditionalConditions();
        }

        public virtual bool CanBeInteractedAdditionalConditions()
        {
            return true;
        }

        public int GetID()
        {
            return interactionId;
        }

        public void HideInteractabilityFeedback()
        {
            // Accessing material gives this renderer its own material instance, so the outline
            // width changes only on this object.
            Renderer.material.SetFloat("_OutlineWidth", 0.0f);
        }

        public virtual void Interact(SimpleInteraction interacter)
        {
            if (interacter != null)
            {
                // A rejected pair does nothing except hide the outline below.
                if (ComplexInteractionManager.CheckComplexInteraction(interactionId, interacter.interactionId))
                {
                    Debug.Log(Transform.name + " interacted by " + interacter.Transform.name + " (complex).");
                    OnComplexInteracted?.Invoke(this, interacter);
                    OnComplexInteractedById(interacter.interactionId);
                }
            }
            else
            {
                Debug.Log(Transform.name + " interacted (simple).");
                // Counted before the events fire, so a listener calling CanBeInteracted(true)
                // already sees the new count.
                simpleInteractionsCount++;
                OnSimpleInteracted?.Invoke();
                // The code event is raised first, then the inspector UnityEvent.
                onSimpleInteracted.Invoke();
            }

            // Runs for simple, accepted and rejected interactions alike.
            HideInteractabilityFeedback();
        }

        public virtual void OnComplexInteractedById(int interacterId)
        {
            // Should be overriden.
        }

        public void RemoveInteractionBlocker()
        {
            // Interaction is allowed again once the count is zero or less.
            interactionBlockers--;
        }

        public void ShowOutline()
        {
            Renderer.material.SetFloat("_OutlineWidth", selectionOutlineWidth);
        }

        public void ShowInteractabilityFeedback()
        {
            ShowOutline();
            SoundEffectsManager.PlayInteractableObjectHoveredClip();
        }

        public virtual void UpdateInteractability()
        {
            // Only ever sets the flag to true; if the current stage is not listed, the flag keeps
            // its previous value.
            if (relatedStages == null || relatedStages.Length == 0) return;

            for (int i = relatedStages.Length - 1; i >= 0; --i)
            {
                if (StageManager.GetCurrentStage() == relatedStages[i])
                {
                    currentStageIsRelated = true;
                    return;
                }
            } 
        }



        protected virtual void OnMouseEnter()
        {
            // No hover outline while something is being dragged, so only the drag target's
            // feedback shows.
            if (CanBeInteracted(true) && GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.DragAndDrop)
            {
                ShowInteractabilityFeedback();
            }
        }

        protected virtual void OnMouseExit() 
        {
            if (GameStateManager.GetCurrentGameState() != GameStateManager.E_GameState.DragAndDrop)
            {
                HideInteractabilityFeedback();
            }
        }

        protected virtual void OnRelatedStageBegan()
        {
            // Should be overriden.
        }

        protected void OnDestroy()
        {
            StageManager.StageChanged -= OnStageChanged;
            GameStateManager.GameStateChanged -= OnGameStateChanged;
        }

        protected virtual void Start()
        {
            InteractionCollider = GetComponent<Collider2D>();
            InteractionSpriteRenderer = GetComponent<SpriteRenderer>();

            if (!InteractionCollider)
            {
                Debug.LogError("SimpleInteraction ERROR: " + transform.name + " does not have a 2D collider.", gameObject);
            }
            if (!InteractionSpriteRenderer)
            {
                Debug.LogError("SimpleInteraction ERROR: " + transform.name + " does not have a Sprite Renderer.", gameObject);
            }

            Transform = transform;
            Renderer = GetComponent<Renderer>();

            // Static events; the unsubscription in OnDestroy stops these handlers from running for
            // a destroyed object.
            StageManager.StageChanged += OnStageChanged;
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }



        private void OnGameStateChanged(GameStateManager.E_GameState previousState, GameStateManager.E_GameState newState)
        {
            switch (newState)
            {
                case GameStateManager.E_GameState.Idle:
                    // Idle re-enables the collider only in a related stage; otherwise it keeps
                    // whatever state an earlier transition left.
                    for (int i = relatedStages.Length - 1; i >= 0; --i)
                    {
                        if (StageManager.GetCurrentStage() == relatedStages[i])
                        {
                            InteractionCollider.enabled = true;
                            break;
                        }
                    }
                    break;

                // Colliders stay as they are during a drag so the dragged object can still detect
                // targets through trigger contacts.
                case GameStateManager.E_GameState.DragAndDrop:
                    break;

                case GameStateManager.E_GameState.Introduction:
                case GameStateManager.E_GameState.LookingAtZoomedElement:
                case GameStateManager.E_GameState.PhoneDialOpen:
                case GameStateManager.E_GameState.CallingSomeone:
                case GameStateManager.E_GameState.AnimationRunning:
                case GameStateManager.E_GameState.OnComputer:
                case GameStateManager.E_GameState.End:
                    // Pause is not listed, so pausing leaves colliders alone and relies on
                    // CanBeInteracted to refuse input.
                    InteractionCollider.enabled = false;
                    break;

                default:
                    break;
            }
        }

        private void OnStageChanged(int newStageIndex)
        {
            // Entering a related stage sets the flag and calls OnRelatedStageBegan once per stage
            // change; any other stage clears the flag.
            if (relatedStages != null && relatedStages.Length != 0)
            {
                for (int i = relatedStages.Length - 1; i >= 0; --i)
                {
                    if (newStageIndex == relatedStages[i])
                    {
                        currentStageIsRelated = true;
                        OnRelatedStageBegan();
                        return;
                    }
                }
            }
            currentStageIsRelated = false;
        }
    }
}
