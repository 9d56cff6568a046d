/*
 * Plays each job of the office scene from a fresh start through Game, which sends typed commands
 * such as click, press, drag, wait and key to Player and returns what was printed since its last
 * call. Assertions read that printed log (sounds, animator triggers, dialogue lines, state
 * transitions) and the text of Look, and some read components directly, such as CanvasGroup alpha,
 * Text contents, sorting orders and transform poses. Most Facts start from one of Game's
 * cumulative command lists, ToStage0 through ToEnd, so breaking an early stage fails every Fact
 * built on a list that includes it. Waits bracket events: a DoesNotContain after one wait and a
 * Contains after the next place an event inside that window.
 */
using System.Linq;
using System.Reflection;
using RenveDex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENNOVEX.Manager;

namespace ZENNOVEX.Tests
{
    /// <summary>
    /// One test a job, played from the start as a player would.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_RevealsTheOfficeThenIdleAndPaperPlanes()
        {
            // With no commands the constructor only starts the player, so Look shows the intro
            // screen before any time passes.
            Game game = new Game();
            Assert.Contains("[IntroScreen 1]", game.Look());

            // 3.5 s is the same wait as Game.ToStage0, so every Fact starting from that list
            // begins just after this Idle transition and the first paper plane.
            string intro = game.Play("wait 3.5");
            Assert.Contains("Transition to state Idle", intro);
            Assert.Contains("paperPlaneShot", intro);
            Assert.DoesNotContain("IntroScreen", game.Look());
        }

        [Fact]
        public void Hover_OutlinesWithASound_OnlyInItsStagesAndOutsideModalStates()
        {
            Game game = new Game();
            // Before the intro wait no object is hoverable, so the hover prints no sound.
            Assert.DoesNotContain("Hovered", game.Play("hover Printer"));

            game.Play(Game.ToStage0);
            Assert.Contains("interactableObjectHovered", game.Play("hover Printer"));
            Assert.True(game.Shows("Printer (outlined)"));
            // CoffeeCup stays silent in stage 0; Stage1To2 below hears its hover only after the
            // repairman call.
            Assert.DoesNotContain("Hovered", game.Play("hover CoffeeCup"));

            // Clicking CorkBoard opens its zoomed view, and while that modal view is up even Lamp,
            // whose click works in stage 0, gives no hover.
            game.Play("click CorkBoard");
            Assert.DoesNotContain("Hovered", game.Play("hover Lamp"));
        }

        [Fact]
        public void Stage0_ThirdHitPausesThePrinterAndOpensStage1()
        {
            Game game = new Game(Game.ToStage0);
            // Clicks 1.5 s apart, as in ToStage1; each hit prints its own numbered George
            // animation, counting from 0.
            string hits = game.Play("click Printer", "wait 1.5", "click Printer", "wait 1.5", "click Printer", "wait 0.7");
            Assert.Contains("George: HitPrinter0", hits);
            Assert.Contains("George: HitPrinter1", hits);
            Assert.Contains("George: HitPrinter2", hits);

            // No plane between 0.7 and 1.7 s after the third hit shows the printer has stopped
            // firing; the officeTheme music then starts between 1.7 and 2.7 s.
            Assert.DoesNotContain("paperPlaneShot", game.Play("wait 1"));
            Assert.Contains("officeTheme", game.Play("wait 1"));
            // The same click that counted hits in stage 0 now pulls the paper out.
            Assert.Contains("George: RemovePaper", game.Play("click Printer"));
        }

        [Fact]
        public void Stage1_PrinterClickPullsThePaperOutOnce()
        {
            Game game = new Game(Game.ToStage1);
            // 3.5 s lets the removal finish before the printer sprite is checked.
            string removal = game.Play("click Printer", "wait 3.5");
            Assert.Contains("George: RemovePaper", removal);
            Assert.Contains("georgeRemovePaper", removal);
            Assert.True(game.Shows("Printer: PrinterNoPaper"));

            // A second click and a further second print nothing of the removal, so it happens once
            // only.
            Assert.DoesNotContain("RemovePaper", game.Play("click Printer", "wait 1"));
        }

        [Fact]
        public void ZoomViews_OpenOverABlurAndCloseGivesControlBack()
        {
            Game game = new Game(Game.ToStage0);
            CanvasGroup white = Game.Find<CanvasGroup>("WhiteScreen");
            // Each tuple names the clicked object, the CanvasGroup of its zoomed view and the
            // button that closes it; one WhiteScreen group is the blur behind all three.
            foreach (var (item, view, close) in new[] { ("CorkBoard", "CorkBoardZoomed", "CloseCorkBoard"), ("DogPicture", "DogPictureZoomed", "CloseDogPicture"), ("Trashcan", "TrashcanPaperZoomed", "CloseTrashcan") })
            {
                game.Play("click " + item, "wait 1.1");
                CanvasGroup zoomed = Game.Find<CanvasGroup>(view);
                // After 1.1 s the view is fully shown and takes input, and the blur rests at 0.3
                // alpha rather than fully opaque.
                Assert.Equal(1f, zoomed.alpha);
                Assert.True(zoomed.interactable && zoomed.blocksRaycasts);
                Assert.Equal(0.3f, white.alpha);
                // Lamp stands for the scene behind the view: its click is swallowed while any view
                // is open.
                Assert.DoesNotContain("Lamp interacted", game.Play("click Lamp"));

                game.Play("press " + close, "wait 1.1");
                // Closing must undo all three settings, alpha, interactable and blocksRaycasts,
                // and the blur must fade back to 0.
                Assert.Equal(0f, zoomed.alpha);
                Assert.False(zoomed.interactable || zoomed.blocksRaycasts);
                Assert.Equal(0f, white.alpha);
            }
            // Only after the third view closes does a scene click get through again.
            Assert.Contains("Lamp interacted", game.Play("click Lamp"));
        }

        [Fact]
        public void Computer_PrintingWindowCountsUpThenCrashesASecondAfterCancel()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("click Screen", "wait 1");
            Assert.Contains("[ComputerInterface 1]", game.Look());

            game.Play("press PrintingIcon");
            Text progress = Game.Find<Text>("PrintingProcess");
            string first = progress.text;
            game.Play("wait 0.5");
            // The progress text changes within half a second of opening the printing window.
            Assert.NotEqual(first, progress.text);

            // No crash 0.8 s after cancelling but one by 1.2 s, so the popup lands in that 0.4 s
            // window, about a second after Cancel.
            Assert.DoesNotContain("Crash", game.Play("press CancelPrinting", "wait 0.8"));
            Assert.Contains("CrashPopup: Crash", game.Play("wait 0.4"));
            // The printing window and then the computer are each closed by their own button, after
            // which the Lamp click works again.
            game.Play("press ClosePrinting");
            Assert.DoesNotContain("PrintingWindow", game.Look());

            game.Play("press CloseComputer", "wait 1");
            Assert.DoesNotContain("ComputerInterface", game.Look());
            Assert.Contains("Lamp interacted", game.Play("click Lamp"));
        }

        [Fact]
        public void Power_OutletSwitchesTheDeskOffAndOn()
        {
            Game game = new Game(Game.ToStage0);
            // One click on Outlet unplugs: its sprite changes and all three lights go out.
            game.Play("click Outlet");
            Assert.True(game.Shows("Outlet: OutletUnplugged"));
            Assert.False(game.Shows("LampLight") || game.Shows("ScreenLight") || game.Shows("TowerLights"));
            string unplugged = game.Play("click Lamp", "click Screen", "click Phone");
            // While unplugged, Lamp, Screen and Phone each ignore clicks.
            Assert.DoesNotContain("interacted", unplugged);

            game.Play("click Outlet");
            // Plugging back in restores the screen and tower lights but not the lamp, which stays
            // off until it is clicked again.
            Assert.True(game.Shows("ScreenLight") && game.Shows("TowerLights"));
            Assert.False(game.Shows("LampLight"));
            game.Play("click Lamp");
            Assert.True(game.Shows("LampLight"));
        }

        [Fact]
        public void PhoneDial_KnownNumberPlaysItsCall_MomsSecondCallDiffers_CloseHangsUp()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("click Phone", "wait 1");
            Assert.Contains("[PhoneDial 1]", game.Look());

            // Digits then Call: 6607 starts the call whose first line is Mom's greeting.
            game.Play("press 6", "press 6", "press 0", "press 7", "press Call");
            Assert.Contains("Mom: Hello darling!", game.Look());
            // Two Nexts end the first call, as the Dialogue Fact shows; dialing the same number
            // again gives a different first line.
            game.Play("press Next", "press Next", "click Phone", "press 6", "press 6", "press 0", "press 7", "press Call");
            Assert.Contains("Mom: Again?", game.Look());

            game.Play("press Next", "click Phone", "wait 1");
            // HangUp prints its sound and closes the dial within a second.
            Assert.Contains("phoneHungUp", game.Play("press HangUp", "wait 1"));
            Assert.DoesNotContain("PhoneDial", game.Look());
        }

        [Fact]
        public void Dialogue_ShowsSentencesOneByOneThenGivesControlBack()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("click Phone", "press 6", "press 6", "press 0", "press 7", "press Call");
            Assert.Contains("Mom: Hello darling!", game.Look());
            // While the dialogue is up, scene clicks are blocked.
            Assert.DoesNotContain("Lamp interacted", game.Play("click Lamp"));

            // Next replaces the sentence instead of adding to it.
            game.Play("press Next");
            string second = game.Look();
            Assert.Contains("Are you eating well", second);
            Assert.DoesNotContain("Hello darling", second);

            // Next on the last sentence ends the dialogue: the state returns to Idle and the box
            // is gone.
            Assert.Contains("Transition to state Idle", game.Play("press Next"));
            Assert.DoesNotContain("DialogueBox", game.Look());
            Assert.Contains("Lamp interacted", game.Play("click Lamp"));
        }

        [Fact]
        public void Stage1To2_CallingTheRepairmanFixesTheProgram()
        {
            Game game = new Game(Game.ToStage1);
            Assert.DoesNotContain("Hovered", game.Play("hover CoffeeCup"));

            // Dial 3392, read both sentences with two Nexts, then wait 3 s: officeTheme plays
            // again and CoffeeCup becomes hoverable.
            string call = game.Play("click Phone", "press 3", "press 3", "press 9", "press 2", "press Call", "press Next", "press Next", "wait 3");
            Assert.Contains("officeTheme", call);
            Assert.Contains("interactableObjectHovered", game.Play("hover CoffeeCup"));
        }

        [Fact]
        public void Stage2_CoffeeMakesThePhoneRing_AnsweringUnlocksTheDrawer()
        {
            Game game = new Game(Game.ToStage2);
            // The coffee animation plays on the drop, but the phone rings only between 4.5 and 5.5
            // s after it; ToBossAnswered's 5.5 s wait covers that window.
            string coffee = game.Play("drag CoffeeCup Printer", "wait 4.5");
            Assert.Contains("George: ShedCoffee", coffee);
            Assert.DoesNotContain("Phone: Ring", coffee);
            Assert.Contains("Phone: Ring", game.Play("wait 1"));
            // Until the boss call is answered the drawer ignores clicks.
            Assert.DoesNotContain("Drawer interacted", game.Play("click Drawer"));

            // Clicking the ringing phone answers it with no dialing; after the boss's line and one
            // Next the drawer opens.
            game.Play("click Phone");
            Assert.Contains("Boss: Coffee in the printer?", game.Look());
            Assert.Contains("Drawer: Open", game.Play("press Next", "click Drawer"));
        }

        [Fact]
        public void DrawerAndUSBKey_KeyOnTheTowerShowsItsFolder_BossExecutableOpensStage3()
        {
            Game game = new Game(Game.ToBossAnswered);
            game.Play("click Drawer");
            Assert.True(game.Shows("USBKey"));
            // A drop on nothing after a wrong drop must not reach the old target again.
            game.Play("drag USBKey Printer");
            Assert.Contains("draggedObjectFailRelease", game.Play("drag USBKey"));

            // On the Tower the key is plugged: the loose USBKey leaves the screen and
            // PluggedUSBKey takes its place.
            Assert.Contains("usbKeyPlugged", game.Play("drag USBKey Tower"));
            Assert.True(game.Shows("PluggedUSBKey"));
            Assert.False(game.Shows("USBKey"));

            // With the key plugged, the USB folder on the screen lists boss_secret.exe.
            game.Play("click Screen", "wait 1", "press USBFolderIcon");
            Assert.Contains("boss_secret.exe", game.Look());
            // Within 3.5 s the executable reloads the printer and starts lastStageTheme, and
            // PencilBox is shown.
            string executable = game.Play("press BossExecutable", "wait 3.5");
            Assert.Contains("printerReload", executable);
            Assert.Contains("lastStageTheme", executable);
            Assert.True(game.Shows("PencilBox"));
        }

        [Fact]
        public void DragAndDrop_FollowsTheMouseInFront_WrongDropSendsItBack()
        {
            Game game = new Game(Game.ToStage3);
            GameObject pencilBox = GameObject.Find("PencilBox");
            Vector3 start = pencilBox.transform.position;

            // Engine.Mouse sends the mouse message straight to the object rather than through a
            // drag command, so the frames between press and release can be inspected.
            Engine.Mouse(pencilBox, "OnMouseDown");
            Input.mousePosition = new Vector3(2f, 3f);
            game.Play("wait 0.1");
            // After one 0.1 s wait the box sits exactly at the mouse position (2, 3), and
            // sortingOrder 100 draws it in front.
            Assert.Equal(new Vector3(2f, 3f), pencilBox.transform.position);
            Assert.Equal(100, pencilBox.GetComponent<SpriteRenderer>().sortingOrder);
            Engine.Mouse(pencilBox, "OnMouseUp");
            // Released with no target, the box snaps back to its start and to order 0.
            Assert.Equal(start, pencilBox.transform.position);
            Assert.Equal(0, pencilBox.GetComponent<SpriteRenderer>().sortingOrder);

            // ThrowableTrashcan is not a drop target: the drop fails with its sound, nothing is
            // thrown, and the box returns as before.
            string wrong = game.Play("drag PencilBox ThrowableTrashcan");
            Assert.Contains("draggedObjectFailRelease", wrong);
            Assert.DoesNotContain("Throw", wrong);
            Assert.Equal(start, pencilBox.transform.position);
            Assert.Equal(0, pencilBox.GetComponent<SpriteRenderer>().sortingOrder);
        }

        [Fact]
        public void Stage3_ThirdLittleHitRunsTheDogPictureCutsceneAndFreesTheBigObjects()
        {
            Game game = new Game(Game.ToStage3);
            // Two little objects one second apart: the hits print their sounds and paper bullet
            // shots, but the cutscene waits for a third.
            string throws = game.Play("drag PencilBox Printer", "wait 1", "drag ThrowableTrashcan Printer", "wait 1");
            Assert.Contains("pencilboxHitsPrinter", throws);
            Assert.Contains("bulletPaperShot", throws);
            Assert.DoesNotContain("BreakDogPicture", throws);

            // The third little hit and 9 s run the dog picture cutscene, after which
            // ThrowableScreen is on screen.
            string cutscene = game.Play("drag ThrowableLamp Printer", "wait 9");
            Assert.Contains("BreakingPaper: BreakDogPicture", cutscene);
            Assert.Contains("CutscenePicture: Break", cutscene);
            Assert.Contains("George: GoAngry", cutscene);
            Assert.True(game.Shows("ThrowableScreen"));
            // About 17 s pass across these three plays (2, 9 and 6 s) with no idle break, longer
            // than the 10.5 s after which IdleBreak_ComesInIdleStatesOnly sees one in Idle.
            Assert.DoesNotContain("IdleBreak", throws + cutscene + game.Play("wait 6"));
            // A big object is now accepted: Chair's drop prints George's Throw16.
            Assert.Contains("George: Throw16", game.Play("drag Chair Printer"));
        }

        [Fact]
        public void Stage3End_SecondBigHitShowsTheExtinguisher_WhichBlowsThePrinterUp()
        {
            Game game = new Game(Game.ToBigObjects);
            // One big hit is not enough: the drawer falls and the extinguisher appears only after
            // the second.
            Assert.DoesNotContain("Drawer: Fall", game.Play("drag Chair Printer", "wait 1"));
            Assert.False(game.Shows("Extinguisher"));
            Assert.Contains("Drawer: Fall", game.Play("drag ThrowableScreen Printer", "wait 1"));
            Assert.True(game.Shows("Extinguisher"));

            // The extinguisher on Printer ends the fight within 4 s: the victory animation, the
            // broken sprite and an instantiated Explosion copy.
            string victory = game.Play("drag Extinguisher Printer", "wait 4");
            Assert.Contains("George: Victory", victory);
            Assert.True(game.Shows("Printer: PrinterBroken"));
            Assert.True(game.Shows("Explosion(Clone)"));

            // The checks land 4, 8 and 13 s after the drop: credits with outroTheme by 8 s, then
            // by 13 s the end screen with Reload and the credit text gone; ToEnd's 16 s wait ends
            // past all three.
            string credits = game.Play("wait 4") + game.Look();
            Assert.Contains("outroTheme", credits);
            Assert.Contains("The printer is gone.", credits);
            string end = game.Play("wait 5") + game.Look();
            Assert.Contains("<Reload>", end);
            Assert.DoesNotContain("The printer is gone.", end);
        }

        [Fact]
        public void EndScreen_ReloadPlaysAgainFromTheIntroduction_QuitEnds()
        {
            Game game = new Game(Game.ToEnd);
            // Reload takes effect within 0.1 s and restarts at the intro screen.
            game.Play("press Reload", "wait 0.1");
            Assert.Contains("[IntroScreen 1]", game.Look());

            // Replaying the whole ToEnd list on the reloaded scene reaches the end screen a second
            // time.
            game.Play(Game.ToEnd);
            Assert.Contains("<Reload>", game.Look());
            // Run returns false once Quit is pressed.
            Assert.False(game.Player.Run("press Quit"));
        }

        [Fact]
        public void Pause_EscapeFreezesTheGameAndResumes()
        {
            Game game = new Game(Game.ToStage0);
            game.Play("key Escape");
            Assert.Contains("[PauseMenu 1]", game.Look());
            // While paused, three seconds pass with no paper plane and the printer click is
            // ignored.
            string paused = game.Play("wait 3", "click Printer");
            Assert.DoesNotContain("paperPlaneShot", paused);
            Assert.DoesNotContain("HitPrinter", paused);

            game.Play("key Escape");
            Assert.DoesNotContain("PauseMenu", game.Look());
            // After a second Escape the planes resume within 2 s.
            Assert.Contains("paperPlaneShot", game.Play("wait 2"));
        }

        [Fact]
        public void IdleBreak_ComesInIdleStatesOnly()
        {
            Game game = new Game(Game.ToStage0);
            // From Idle a break animation comes within 10.5 s.
            Assert.Contains("George: IdleBreak", game.Play("wait 10.5"));

            game.Play("click Screen");
            // Clicking Screen opens the computer, and 11 s, more than the 10.5 s above, pass with
            // no break.
            Assert.DoesNotContain("IdleBreak", game.Play("wait 11"));
        }

        [Fact]
        public void CameraShake_ShakesAroundTheStartPoseAndSettlesBack()
        {
            Game game = new Game(Game.ToStage0);
            Transform camera = GameObject.Find("Main Camera").transform;
            Vector3 start = camera.position;

            // Dialing 123 and pressing Call shakes the camera at once, before any wait.
            game.Play("click Phone", "press 1", "press 2", "press 3", "press Call");
            Assert.NotEqual(start, camera.position);
            game.Play("wait 1.5");
            // Within 1.5 s the camera is back exactly: Assert.Equal compares the stub's Vector3
            // and Quaternion fields exactly, so a pose merely near the start would fail.
            Assert.Equal(start, camera.position);
            Assert.Equal(Quaternion.identity, camera.rotation);
        }

        [Fact]
        public void Pool_HandsOutCopiesInTurnAndResetsEach()
        {
            Game game = new Game();
            PrinterBehaviourManager printer = Object.FindObjectOfType<PrinterBehaviourManager>();
            // The prefab is read by reflection from PrinterBehaviourManager's private
            // paperPlanePrefab field, so renaming that field breaks this Fact.
            GameObject prefab = (GameObject)typeof(PrinterBehaviourManager).GetField("paperPlanePrefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer);
            // Play with no commands only drains what was printed so far, so the final count sees
            // the six requests alone.
            game.Play();

            GameObject[] handedOut = Enumerable.Range(0, 6).Select(i => Pool.Instance.GetObject(prefab)).ToArray();
            // Of six requests, the first five are distinct and the sixth is the first again, so
            // the pool cycles through five copies.
            Assert.Equal(5, handedOut.Take(5).Distinct().Count());
            Assert.Same(handedOut[0], handedOut[5]);
            Assert.All(handedOut, copy => Assert.True(copy.activeSelf));
            // The six requests print six animator Reset lines for PaperPlane copies in all.
            Assert.Equal(6, game.Play().Split('\n').Count(line => line.StartsWith("[animator] PaperPlane(Clone): Reset")));
        }
    }
}
