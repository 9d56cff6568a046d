/*
 * Runs the phone dial, a list of numbers each tied to a dialogue. Opening and closing the dial
 * changes the game state, blurs or unblurs the background and plays sounds. Dialling a number
 * searches the list; a match starts its dialogue, closes the dial in the calling state and runs
 * the entry's event. On each stage change the first two entries get that stage's boss and
 * repairman dialogues. Some matches also swap in a later dialogue or make a drawer interactable.
 */
using RenveDex.DialogueSystem;
using RenveDex.Mathematics;
using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Tools;
using UnityEngine;
using UnityEngine.Events;

namespace ZENNOVEX.Manager
{
    public class PhoneDialManager : Singleton<PhoneDialManager>
    {
        //PUBLIC METHODS/////////////////////
        public static void CloseDial(bool callingSomeone)
        {
            // A call in progress moves to CallingSomeone; otherwise the game goes back to Idle and
            // the hang-up sound plays.
            GameStateManager.TransitionToState(callingSomeone ? GameStateManager.E_GameState.CallingSomeone : GameStateManager.E_GameState.Idle);
            Instance.dialCanvasFade.FadeOut(0.5f, EasingCurve.SineInOut);
            BlurredScreenManager.UnblurBackground(0.5f);
            if (!callingSomeone)
            {
                SoundEffectsManager.PlayPhoneHungUpClip(1);
            }
        }

        public static void OnCoffeeShed()
        {
            // Replaces the dialogue of the first entry, which the header marks as the boss, until
            // the next stage change overwrites it.
            Instance.potentialPhoneCalls[0].SetCall(Instance.bossDialogueOnCoffeeShed);
        }

        public static void OpenDial()
        {
            Instance.dialCanvasFade.FadeIn(1, 1, EasingCurve.SineInOut);
            GameStateManager.TransitionToState(GameStateManager.E_GameState.PhoneDialOpen);
            BlurredScreenManager.BlurBackground(1);
            SoundEffectsManager.PlayPhoneDialOpenClip(1);
        }

        /// <summary>
        /// Instance wrapper so the dial can be opened from places that need an instance method,
        /// such as UnityEvent listeners set in the inspector.
        /// </summary>
        public void OpenDialNonStatic()
        {
            OpenDial();
        }

        public static bool TryToCallAtNumber(int number)
        {
            // Searches from the last entry to the first, so if two entries share a number the
            // later one wins.
            for (int i = Instance.potentialPhoneCalls.Length - 1; i >= 0; i--)
            {
                if (Instance.potentialPhoneCalls[i].GetNumber() == number)
                {
                    // The dialogue starts before CloseDial sets CallingSomeone, and the entry's
                    // event runs after the dial has closed.
                    DialogueManager.Instance.TriggerDialogue(Instance.potentialPhoneCalls[i].GetCallSentences());
                    CloseDial(true);
                    Instance.potentialPhoneCalls[i].OnCallTriggered();
                    SoundEffectsManager.PlayPhoneCallBeganClip(1);
                    if (Instance.potentialPhoneCalls[i].GetNumber() == 6607)//mom
                    {
                        // After the first call to this number, any later call gets the second
                        // dialogue.
                        Instance.potentialPhoneCalls[i].SetCall(Instance.momSecondDialogue);
                    }
                    // Compares Dialogue references: it is true only in stage 2 after OnCoffeeShed,
                    // before a stage change puts back the stage's boss dialogue.
                    if (Instance.potentialPhoneCalls[i].GetNumber() == 7851 && StageManager.GetCurrentStage() == 2 && Instance.potentialPhoneCalls[0].GetCallSentences() == Instance.bossDialogueOnCoffeeShed)
                    {
                        //add interactability to drawer
                        FindObjectOfType<Drawer>().SetAsInteractable();
                    }

                    return true;
                }
            }

            // An unknown number shakes the camera, plays a sound and reports failure.
            CameraShakeManager.AddTrauma(0.3f);
            SoundEffectsManager.PlayPhoneNumberUnknownClip(1);
            return false;
        }
        /////////////////////PUBLIC METHODS

        protected override void Awake()
        {
            base.Awake();

            // The subscription is made in Awake, so stage changes after this object wakes reach
            // it.
            StageManager.StageChanged += OnStageChanged;
        }

        private void OnStageChanged(int stage)
        {
            // The stage number is used directly as an index, so both dialogue arrays need an entry
            // for every stage that is reached.
            potentialPhoneCalls[0].SetCall(bossDialoguesByStages[stage]);
            potentialPhoneCalls[1].SetCall(repairmanDialoguesByStages[stage]);
        }

        //SERIALIZEDS PRIVATE/////////////////
        [SerializeField] private CanvasGroupFade dialCanvasFade;
        [SerializeField] [Header("BOSS IS FIRST, REPAIRMAN SECOND")] private PhoneCallData[] potentialPhoneCalls;
        [SerializeField] private Dialogue[] bossDialoguesByStages;
        [SerializeField] private Dialogue bossDialogueOnCoffeeShed;
        [SerializeField] private Dialogue[] repairmanDialoguesByStages;
        [SerializeField] private Dialogue momSecondDialogue;
        /////////////////SERIALIZEDS PRIVATE

        //HELPERS/////////
        [System.Serializable]
        public class PhoneCallData
        {
            //SERIALIZEDS PRIVATE///////////
            [SerializeField] private Dialogue call;
            [SerializeField] private UnityEvent onCallTriggered;
            /////////SERIALIZEDS PRIVATE

            //PUBLIC METHODS////////
            public int GetNumber()
            {
                return number;
            }

            public Dialogue GetCallSentences()
            {
                return call;
            }

            public void SetCall(Dialogue call)
            {
                this.call = call;
            }

            public void OnCallTriggered()
            {
                // The entry with this number runs its event only in stage 1; in other stages the
                // call still plays but nothing else happens.
                if (number == 3392 && StageManager.GetCurrentStage() != 1)
                {
                    return;
                }
                onCallTriggered.Invoke();
            }
            ////////PUBLIC METHODS

            //SERIALIZEDS PRIVATE///////////
            [SerializeField] private int number = 9999;
            /////////SERIALIZEDS PRIVATE
        }
        /////////HELPERS
    }
}
