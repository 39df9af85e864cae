/*
 * The title flow is tested through the whole game: one test runs the game's own Run loop while a
 * script thread presses the virtual pad, and the others step frames with GameHarness, press
 * buttons and then read the game's fields and its storage folder. Menu entries are reached by
 * counting Up and Down presses, so moving an entry changes these paths. Saved options are checked
 * by opening a second harness on the same StorageRoot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using States = VelvoTix.GameStatesManager.GameStates;

namespace VelvoTix.Tests
{
    /// <summary>Start, title menu and exit, options, tutorial and credits.</summary>
    public class TitleTests
    {
        static States State { get { return GameStatesManager.ActState; } }

        /// <summary>
        /// Past the logo, Down twice, then A, opens the options.
        /// </summary>
        static void ToOptions(GameHarness h)
        {
            h.ToTitleMenu();
            h.Press(VirtualPad.Down);
            h.Press(VirtualPad.Down);
            h.Press(VirtualPad.A);
            Assert.Equal(States.Options, State);
        }

        [Fact]
        public void ProgramMainShowsTheTitleAndYesEndsIt()
        {
            // No harness here, so this test gives itself its own storage folder.
            Environment.SetEnvironmentVariable("VELVOTIX_STORAGE", Path.Combine(Path.GetTempPath(), "velvotix-main-" + Guid.NewGuid().ToString("N")));
            Exception scriptError = null;
            // Program.Main's body, with the pad plugged in once SDL is up.
            GameHarness.TakeUIThread();
            using (GameStart game = new GameStart())
            {
                VirtualPad.Attach();
                Thread script = new Thread(() =>
                {
                    try
                    {
                        // Three seconds covers the logo before the checks.
                        Thread.Sleep(3000);
                        // After the logo: the screens are registered and the title waits for Start.
                        Assert.Equal(States.Startscreen, State);
                        Assert.Contains(game.Components, c => c is Startscreen);
                        // Each button is held 150 ms and released 400 ms before the next; after
                        // this sequence the game must end, or Run never returns.
                        foreach (int button in new[] { VirtualPad.Start, VirtualPad.Back, VirtualPad.Up, VirtualPad.A })
                        {
                            VirtualPad.Button(button, true);
                            Thread.Sleep(150);
                            VirtualPad.Button(button, false);
                            Thread.Sleep(400);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed assertion on this thread would not fail the test, so it is kept
                        // and checked after the join.
                        scriptError = e;
                    }
                });
                script.Start();
                // Returns only when the game has ended: YES in the exit dialog.
                game.Run();
                script.Join();
            }
            // No harness disposes this game, so its GL contexts are dropped here.
            GameHarness.ForgetContexts();
            Assert.Null(scriptError);
        }

        [Fact]
        public void StartClaimsThePadAndCreatesTheSaves()
        {
            using (GameHarness h = new GameHarness())
            {
                h.Seconds(2.2);
                Assert.Equal(States.Startscreen, State);
                // No pad is claimed before Start is pressed.
                Assert.False(h.Game.assignedPlayer);
                h.Press(VirtualPad.Start);
                Assert.True(h.Game.assignedPlayer);
                Assert.Same(Gamer.SignedInGamers[PlayerIndex.One], h.Game.gamer);
                Assert.NotNull(h.Game.device);
                // Exactly these three files, compared in name order.
                Assert.Equal(new[] { "online.sav", "options.sav", "savegame.sav" },
                    Directory.GetFiles(h.Container).Select(Path.GetFileName).OrderBy(n => n));
                // The defaults.
                Assert.Equal(1, h.Game.level);
                Assert.True(h.Game.SoundOnOff && h.Game.FX && h.Game.vibration);
                Assert.Equal(GameStart.ControlSchemeRotation.horizontal, h.Game.controlSchemeRotate);
            }
        }

        [Fact]
        public void OptionsToggleSaveAndHoldAfterARestart()
        {
            string root;
            using (GameHarness h = new GameHarness())
            {
                // Kept so the second harness reads the same saves.
                root = h.StorageRoot;
                ToOptions(h);
                h.Press(VirtualPad.A);                      // rotation control: vertical
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.A);                      // sound off
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.A);                      // vibration off
                h.Press(VirtualPad.A);                      // and on again
                // B leaves the options, and Until waits up to 2 seconds for the title.
                h.Press(VirtualPad.B);
                Assert.True(h.Until(() => State == States.Startscreen, 2));
            }
            using (GameHarness h = new GameHarness(root))
            {
                h.ToTitleMenu();
                Assert.Equal(GameStart.ControlSchemeRotation.vertical, h.Game.controlSchemeRotate);
                Assert.False(h.Game.SoundOnOff);
                // FX was skipped by the two Down presses, so it keeps its default.
                Assert.True(h.Game.FX);
                // Toggled twice, so it is on again.
                Assert.True(h.Game.vibration);
            }
        }

        [Fact]
        public void TutorialPagesWrapAndCreditsGoBack()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToTitleMenu();
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.A);
                Assert.Equal(States.Credits, State);
                h.Press(VirtualPad.B);
                Assert.Equal(States.Startscreen, State);
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.A);
                Assert.Equal(States.Tutorial, State);
                object tutorial = h.Game.Components.First(c => c.GetType().Name == "Tutorial");
                // Eleven presses take the tutorial from page 2 to page 12.
                for (int page = 2; page <= 12; page++)
                {
                    h.Press(VirtualPad.A);
                    Assert.Equal("Page" + page, GameHarness.Field(tutorial, "page").ToString());
                }
                // One more press after page 12 wraps back to page 1.
                h.Press(VirtualPad.A);
                Assert.Equal("Page1", GameHarness.Field(tutorial, "page").ToString());
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.B);
                Assert.Equal(States.Startscreen, State);

                // Entered after its own Update ran in that frame, Draw sets it up: page 1 again.
                GameStatesManager.ActState = States.Tutorial;
                GameStatesManager.IsStateChanged = true;
                ((DrawableGameComponent)tutorial).Draw(new GameTime());
                Assert.Same(GameHarness.Field(tutorial, "tex_pag1"), GameHarness.Field(tutorial, "tex_chosen"));
            }
        }

        [Fact]
        public void OnlineMultiplayerInTrialOnlyOffersThePurchase()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToTitleMenu();
                // Trial mode is on by default in these tests.
                Assert.True(Guide.IsTrialMode);
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.A);
                h.Frames(5);
                // The online entry leaves the title screen in place and the game mode unchanged.
                Assert.Equal(States.Startscreen, State);
                Assert.Equal(ActionPart.GameType.SinglePlayerCampaign, h.Game.GameMode);
            }
        }

        [Fact]
        public void UnpluggingThePadSendsTheGameBackToTheTitle()
        {
            using (GameHarness h = new GameHarness())
            {
                ToOptions(h);
                // Each harness attaches a fresh pad, so unplugging it here leaves the other tests
                // unaffected.
                VirtualPad.Unplug();
                h.Frames(3);
                Assert.Equal(States.Startscreen, State);
                // The gamer is dropped and the pad is unclaimed.
                Assert.Null(h.Game.gamer);
                Assert.False(h.Game.assignedPlayer);
            }
        }
    }
}
