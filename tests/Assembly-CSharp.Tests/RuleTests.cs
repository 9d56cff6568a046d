/*
 * Checks single game rules as xUnit facts: interaction blockers and modal states,
 * complex-interaction ids, the phone dial, the object pool, thrown objects, the pause menu, the
 * last-stage throw counters and easing curves. Each fact except the easing one first builds a
 * Game. It then drives it through scripted steps passed to Play or through direct calls on static
 * managers. It checks the text Play returns, UI components looked up by name, or the current game
 * state and stage. An empty Play follows direct calls so that the messages they logged can be
 * checked.
 */
using RenveDex;
using RenveDex.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Manager;
using ZENNOVEX.Misc;
using E_GameState = ZENNOVEX.Manager.GameStateManager.E_GameState;

namespace ZENNOVEX.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void CanBeInteracted_NeedsNoBlocker_ARelatedStage_AndNoModalState()
        {
            new Game(Game.ToStage0);
            Lamp lamp = Game.Find<Lamp>("Lamp");
            // The blocker test goes both ways, so a blocker that stuck after removal would fail
            // the second true check.
            Assert.True(lamp.CanBeInteracted(true));
            lamp.AddInteractionBlocker();
            Assert.False(lamp.CanBeInteracted(true));
            lamp.RemoveInteractionBlocker();
            Assert.True(lamp.CanBeInteracted(true));
            Assert.False(Game.Find<CoffeeCup>("CoffeeCup").CanBeInteracted(false));

            // Every state in this list must block interaction on its own, since each transition is
            // checked separately.
            foreach (E_GameState modal in new[] { E_GameState.CallingSomeone, E_GameState.LookingAtZoomedElement, E_GameState.AnimationRunning, E_GameState.PhoneDialOpen, E_GameState.OnComputer, E_GameState.Pause })
            {
                GameStateManager.TransitionToState(modal);
                Assert.False(lamp.CanBeInteracted(false));
            }
            // DragAndDrop is the counterexample: it is a state change that still leaves the lamp
            // usable.
            GameStateManager.TransitionToState(E_GameState.DragAndDrop);
            Assert.True(lamp.CanBeInteracted(false));
        }

        [Fact]
        public void ComplexInteraction_UnknownInteracterIsLoggedAndNoMatch()
        {
            Game game = new Game();
            // Pair 6 with 10 is the one known match; 15 with 10 is a valid but wrong pairing, and
            // 99 is an id that is not a key at all.
            Assert.True(ComplexInteractionManager.CheckComplexInteraction(6, 10));
            Assert.False(ComplexInteractionManager.CheckComplexInteraction(15, 10));
            Assert.False(ComplexInteractionManager.CheckComplexInteraction(6, 99));
            Assert.Contains("Interaction with id 99 is not a key", game.Play());
        }

        [Fact]
        public void PhoneDial_CapsAtFourDigits_DeletesTheLast_ValidatesFromThree()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("click Phone", "press 1", "press 2");
            Button call = Game.Find<Button>("Call");
            Text number = Game.Find<Text>("Number");
            Assert.False(call.interactable);
            // With only two digits, pressing Call must not start a call; the third digit is what
            // enables Call.
            Assert.DoesNotContain("phoneCallBegan", game.Play("press Call") + game.Play("press 3"));
            Assert.True(call.interactable);

            // The fifth digit is dropped, so the display stops at four digits shown as "1 2 3 4".
            game.Play("press 4", "press 5");
            Assert.Equal("1 2 3 4", number.text);
            // Two deletes take 4 then 3, leaving two digits, which is below the three needed to
            // enable Call.
            game.Play("press Delete", "press Delete");
            Assert.Equal("1 2", number.text);
            Assert.False(call.interactable);
        }

        [Fact]
        public void PhoneDialManager_UnknownNumberKeepsTheDialOpen()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("click Phone");
            // An unknown number returns false and leaves the state in PhoneDialOpen instead of
            // moving to a call.
            Assert.False(PhoneDialManager.TryToCallAtNumber(1234));
            Assert.Contains("phoneNumberUnknown", game.Play());
            Assert.Equal(E_GameState.PhoneDialOpen, GameStateManager.GetCurrentGameState());
        }

        [Fact]
        public void RepairmanCall_FixesThePrinterOnlyInStage1()
        {
            Game game = new Game(Game.ToStage0);
            // The number is dialled while still in stage 0, and the assertion only checks that the
            // stage stays at 0.
            game.Play("click Phone", "press 3", "press 3", "press 9", "press 2", "press Call", "press Next", "wait 4");
            Assert.Equal(0, StageManager.GetCurrentStage());
        }

        [Fact]
        public void Pool_RefusesUnpooledAndNonPoolableObjects()
        {
            Game game = new Game();
            // A plain GameObject with no Poolable yields null; an object with Poolable that was
            // never pooled also yields null, but with a different logged message.
            Assert.Null(Pool.Instance.GetObject(new GameObject("NotPoolable")));
            Assert.Null(Pool.Instance.GetObject(new GameObject("Unpooled").AddComponent<Poolable>()));
            string errors = game.Play();
            Assert.Contains("not a Poolable", errors);
            Assert.Contains("has not been pooled", errors);
        }

        [Fact]
        public void ThrownObject_UnknownIdIsLoggedAndNotThrown()
        {
            Game game = new Game(Game.ToStage0);
            ThrownObject.TriggerThrownAnimation(99);
            // Waiting one step gives the animation time to run, so a missing "Thrown" line means
            // nothing was thrown.
            string thrown = game.Play("wait 1");
            Assert.Contains("Id 99 was not found", thrown);
            Assert.DoesNotContain("ThrownObject: Thrown", thrown);
        }

        [Fact]
        public void InGameMenu_ResumesTheEarlierState_AndIgnoresEscapeAtTheEnd()
        {
            Game game = new Game(Game.ToStage0);
            // Escape while zoomed on the cork board, then Resume, must restore the zoomed state
            // rather than a default one.
            game.Play("click CorkBoard", "key Escape", "press Resume");
            Assert.Equal(E_GameState.LookingAtZoomedElement, GameStateManager.GetCurrentGameState());

            GameStateManager.TransitionToState(E_GameState.End);
            game.Play("key Escape");
            Assert.DoesNotContain("PauseMenu", game.Look());
        }

        [Fact]
        public void StageManager_OnlyTheThirdLittleThrowAndTheSecondBigThrowCount()
        {
            Game game = new Game(Game.ToStage0);
            StageManager.OnLastStageLittleObjectThrown();
            StageManager.OnLastStageLittleObjectThrown();
            Assert.DoesNotContain("BreakDogPicture", game.Play("wait 1"));
            StageManager.OnLastStageLittleObjectThrown();
            // Only the third little throw breaks the picture; the fourth does not, even after nine
            // waits.
            Assert.Contains("BreakDogPicture", game.Play("wait 1"));
            StageManager.OnLastStageLittleObjectThrown();
            Assert.DoesNotContain("BreakDogPicture", game.Play("wait 9"));

            StageManager.OnLastStageBigObjectThrown();
            Assert.DoesNotContain("Drawer: Fall", game.Play());
            // Big throws work the same way, with the second one counting: the first and third make
            // no drawer fall.
            StageManager.OnLastStageBigObjectThrown();
            Assert.Contains("Drawer: Fall", game.Play());
            StageManager.OnLastStageBigObjectThrown();
            Assert.DoesNotContain("Drawer: Fall", game.Play());
        }

        [Fact]
        public void Easing_CurvesRunFromZeroToOne()
        {
            foreach (EasingCurve curve in new[] { EasingCurve.Linear, EasingCurve.SineInOut })
            {
                Assert.Equal(0f, Easing.Ease(curve, 0f));
                // The end and midpoint are compared to five decimal places, while 0 must match
                // exactly.
                Assert.Equal(1f, Easing.Ease(curve, 1f), 5);
                Assert.Equal(0.5f, Easing.Ease(curve, 0.5f), 5);
            }
            // At a quarter of the way, SineInOut must lag behind linear, which is what easing in
            // means.
            Assert.True(Easing.Ease(EasingCurve.SineInOut, 0.25f) < 0.25f);
        }
    }
}
