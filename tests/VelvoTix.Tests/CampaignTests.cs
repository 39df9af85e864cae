/*
 * Drives a GameHarness game through the campaign flow with VirtualPad buttons and axis values, the
 * way a player would, and asserts on the static GameStatesManager.ActState and on private fields
 * read or set by name through GameHarness.Field and SetField. The helpers build on each other:
 * ToRound goes from the title to a running round through Loaded, Circle steers the ship around a
 * point, ConquerNuEarth uses Circle, and EndRound cuts the round timer short. Each test creates
 * its own harness in a using block. The game state is static, so every test reads it only after
 * its own harness has moved it. The summary test turns Guide.SimulateTrialMode off and sets it
 * back to true in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using States = VelvoTix.GameStatesManager.GameStates;

namespace VelvoTix.Tests
{
    /// <summary>
    /// Map choice, start position, the action round, pause, the shop and the summary,
    /// then the rules they rest on. The pad is driven as a player drives it.
    /// </summary>
    public class CampaignTests
    {
        // SDL maps a trigger's whole axis range onto 0..1: -32768 is let go, 0 is half pressed.
        const short Off = -32768, Full = 32767;

        /// <summary>
        /// Reads the static state of the game manager, so each assertion sees whatever the last run
        /// frame left there.
        /// </summary>
        static States State { get { return GameStatesManager.ActState; } }

        /// <summary>
        /// Matches components by their runtime type name as a string; First throws if no such
        /// screen is among the components.
        /// </summary>
        static object Screen(GameHarness h, string name) { return h.Game.Components.First(c => c.GetType().Name == name); }
        /// <summary>
        /// Single throws when there is no ActionPart or more than one, so a failure here means the
        /// round part is missing or was added twice.
        /// </summary>
        static ActionPart Action(GameHarness h) { return h.Game.Components.OfType<ActionPart>().Single(); }
        /// <summary>
        /// Reads the action part's private "objects" container and returns its sprite list, which
        /// the tests both search and mutate.
        /// </summary>
        static List<Sprite> Objects(GameHarness h) { return ((GameObjectsContainer)GameHarness.Field(Action(h), "objects")).GetObjects(); }
        static TimeSpan Time(GameHarness h) { return (TimeSpan)GameHarness.Field(Action(h), "time"); }
        /// <summary>
        /// Counts only Shoot sprites carrying the player's GameObjectsID, so shots fired by
        /// anything else are not counted.
        /// </summary>
        static int Shots(GameHarness h) { return Objects(h).Count(s => s.typ == Sprite.GameObjectType.Shoot && s.GameObjectsID == Action(h).player.GameObjectsID); }
        /// <summary>
        /// Finds the planet by its exact position (2200, 3300); Single fails if no planet or more
        /// than one sits there.
        /// </summary>
        static Planet NuEarth(GameHarness h) { return Objects(h).OfType<Planet>().Single(p => p.position == new Vector2(2200, 3300)); }

        /// <summary>Title, Campaign, Zeron, the bottom edge, Loading, until the round runs.</summary>
        static void ToRound(GameHarness h)
        {
            // The first A on the title opens ChooseMap and the second takes Zeron to the start
            // position screen, as the map test asserts; the start edge stays at its default, the
            // bottom.
            h.ToTitleMenu();
            h.Press(VirtualPad.A);
            h.Press(VirtualPad.A);
            // The six frames before the A that leaves the start position screen are the same pause
            // the start position test leaves before its A.
            h.Frames(6);
            h.Press(VirtualPad.A);
            Loaded(h);
        }

        static void Loaded(GameHarness h)
        {
            // Must be called right after the press that enters Loading; it fails at once if the
            // game is in any other state.
            Assert.Equal(States.Loading, State);
            // The loading thread's textures are made on this thread: work them off between frames.
            Assert.True(h.Until(() =>
            {
                // Each poll spends up to 30 ms running queued work until allComponentsLoaded is
                // set, then reports whether the state has reached ActionPart; the whole wait is
                // bounded at 30 seconds.
                Stopwatch t = Stopwatch.StartNew();
                while (!h.Game.allComponentsLoaded && t.ElapsedMilliseconds < 30) { h.RunQueued(); }
                return State == States.ActionPart;
            }, 30));
        }

        /// <summary>
        /// Flies the ship clockwise around centre c at distance r with RT and the left stick, as a
        /// player does; LT is held once the ship is on the circle, and let go at the end.
        /// </summary>
        static bool Circle(GameHarness h, Vector2 c, float r, Func<bool> done, double seconds)
        {
            // Latches: once the ship has come within 15 of the radius it counts as on the circle,
            // and LT stays held even if the ship drifts off again.
            bool onCircle = false;
            // Full thrust is held for the whole flight; the stick only steers.
            VirtualPad.Axis(VirtualPad.RT, Full);
            bool result = h.Until(() =>
            {
                Player p = Action(h).player;
                Vector2 d = p.position - c;
                // The wanted heading is the angle from the centre to the ship plus 90 degrees, the
                // tangent, plus a correction of (distance − r) / 60 clamped to ±1.2 rad that turns
                // the nose inward when outside and outward when inside. Example: 30 outside with r
                // 255 gives 0.5 rad inward; 120 outside clamps to 1.2.
                float want = (float)Math.Atan2(d.Y, d.X) + MathHelper.PiOver2 + MathHelper.Clamp((d.Length() - r) / 60f, -1.2f, 1.2f);
                // WrapAngle keeps the error in −π..π, so the ship turns the short way round.
                float err = MathHelper.WrapAngle(want - (float)Math.Atan2(p.direction.Y, p.direction.X));
                // Bang-bang steering with a dead band of 0.13 rad: the stick is full right above
                // it, full left below its negative, and centred inside it.
                VirtualPad.Axis(VirtualPad.LeftX, (short)(err > 0.13f ? Full : err < -0.13f ? -Full : 0));
                onCircle |= Math.Abs(d.Length() - r) < 15;
                // LT is written on every poll, so it is released until the latch above first sets.
                VirtualPad.Axis(VirtualPad.LT, onCircle ? Full : Off);
                // The caller's predicate runs after this poll's inputs are set; returning true
                // ends the flight.
                return done();
            }, seconds);
            // Thrust and stick are released here but LT is left held; callers release it
            // themselves, as ConquerNuEarth does.
            VirtualPad.Axis(VirtualPad.RT, Off);
            VirtualPad.Axis(VirtualPad.LeftX, 0);
            // False when the time in seconds ran out before the predicate held.
            return result;
        }

        /// <summary>Circles Nu Earth, the small planet next to the bottom edge, until the player owns it.</summary>
        static int ConquerNuEarth(GameHarness h)
        {
            // Circles at 255 around a planet whose radius is 330; the conquest test shows a 255
            // loop takes the planet and a 345 loop does not.
            Player p = Action(h).player;
            Planet planet = NuEarth(h);
            // The player's fund before the capture; bonus starts at 0 so a timeout returns
            // nothing.
            int before = p.fund, bonus = 0;
            Assert.True(Circle(h, planet.vecCenterReal, 255, () =>
            {
                // While the planet is not yet owned, before follows the fund on each poll. Bonus
                // is therefore the fund change between the last unowned poll and the first owned
                // one, so income from anything else in that one frame would also be counted.
                bool owned = p.ConqPlanets.Contains(planet);
                if (!owned)
                {
                    before = p.fund;
                }
                bonus = p.fund - before;
                return owned;
            }, 40));
            // Letting LT go drops the trace; the round test checks the trace is empty a few frames
            // later.
            VirtualPad.Axis(VirtualPad.LT, Off);
            return bonus;
        }

        static void EndRound(GameHarness h, States next)
        {
            // Setting the private timer to 0.1 s ends the round almost at once. The next state
            // depends on the round: Summary after round 5, StrategyPart otherwise, as the tests
            // that call this assert.
            GameHarness.SetField(Action(h), "time", TimeSpan.FromSeconds(0.1));
            // Allows 15 seconds for the end-of-round banner before the state changes.
            Assert.True(h.Until(() => State == next, 15));
        }

        [Fact]
        public void MapChoiceMovesOverTheStarMapRefusesLockedMapsAndTakesAnOpenOne()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToTitleMenu();
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseMap, State);
                object map = Screen(h, "ChooseMap");
                // The cursor starts on Zeron.
                Assert.Equal("Zeron", GameHarness.Field(map, "star").ToString());
                // Full on LeftY is the stick pushed down; it is held three frames, centred, and
                // nine more frames are run before the cursor is read.
                VirtualPad.Axis(VirtualPad.LeftY, Full);        // stick down
                h.Frames(3);
                VirtualPad.Axis(VirtualPad.LeftY, 0);
                h.Frames(9);
                Assert.Equal("Melen", GameHarness.Field(map, "star").ToString());
                h.Press(VirtualPad.Right);
                Assert.Equal("Kopro", GameHarness.Field(map, "star").ToString());
                // Level 1 opens stage 1 only: Kopro (3) and Melen (2) are refused.
                h.Press(VirtualPad.A);
                // Staying in ChooseMap after A is how a refused map shows.
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.B);
                Assert.Equal(States.Startscreen, State);
                h.Press(VirtualPad.A);
                // Coming back from the title puts the cursor on Zeron again, not on Melen where it
                // was left.
                Assert.Equal("Zeron", GameHarness.Field(map, "star").ToString());
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseStartPosition, State);
                // Taking a map stores it on the game as ChosenMap for the later screens.
                Assert.Equal("Zeron", h.Game.ChosenMap.name);
            }
        }

        [Fact]
        public void StartPositionPicksAnEdgeBGoesBackAndAGoesOnToLoading()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToTitleMenu();
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseStartPosition, State);
                // The bottom edge is preselected.
                Assert.Equal(GameStart.StartPunkt.unten, h.Game.startPointPlayer);
                // The D-pad waits out the same 0.3 s after a move as the stick: Up right after Left
                // is refused.
                VirtualPad.Button(VirtualPad.Left, true);
                h.Frame();
                VirtualPad.Button(VirtualPad.Left, false);
                VirtualPad.Button(VirtualPad.Up, true);
                h.Frame();
                VirtualPad.Button(VirtualPad.Up, false);
                h.Frames(10);
                // Only the first of the two quick presses took effect.
                Assert.Equal(GameStart.StartPunkt.links, h.Game.startPointPlayer);
                h.Press(VirtualPad.B);
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.A);
                // Going back to the map and forward again resets the edge to the bottom.
                Assert.Equal(GameStart.StartPunkt.unten, h.Game.startPointPlayer);
                h.Press(VirtualPad.Up);
                Assert.Equal(GameStart.StartPunkt.oben, h.Game.startPointPlayer);
                h.Frames(6);
                h.Press(VirtualPad.A);
                Assert.Equal(States.Loading, State);
                // Leaving the start position screen this way marks a new game.
                Assert.True(h.Game.newGame);
                Loaded(h);
                // At the top edge the ship starts at X 2000, the same X as at the bottom edge.
                Assert.Equal(2000, Action(h).player.position.X);
                Assert.InRange(Action(h).player.position.Y, 20, 30);     // coasting down from 20
            }
        }

        [Fact]
        public void RoundFliesShootsConquersAPlanetAndTheTimerEndsItWithThePayout()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                // The loading thread has added both parts.
                Assert.Contains(h.Game.Components, c => c is ActionPart);
                Assert.Contains(h.Game.Components, c => c.GetType().Name == "StrategyPart");
                ActionPart a = Action(h);
                Player p = a.player;
                // Without thrust the ship coasts along its heading (up) at a quarter of its speed.
                Vector2 start = p.position;
                Assert.Equal(2000, start.X);
                // The bottom-edge start is near Y 3975, at X 2000.
                Assert.InRange(start.Y, 3970, 3980);
                h.Frames(4);
                // Four frames at a quarter of the speed each add up to exactly one speed straight
                // up, with no sideways drift.
                Assert.Equal(start + new Vector2(0, -p.speed), p.position);
                // The round timer starts from 100 seconds and counts down.
                Assert.InRange(Time(h).TotalSeconds, 99, 100);

                VirtualPad.Axis(VirtualPad.RT, Full);
                h.Frames(10);
                VirtualPad.Axis(VirtualPad.RT, Off);
                // Ten frames of full thrust move the ship 60 to 90 further up, still on X 2000
                // because the heading is straight up.
                Assert.InRange(p.position.Y, 3880, 3910);
                Assert.Equal(2000, p.position.X);

                // Rotation option horizontal: the stick's X turns, its Y does not.
                VirtualPad.Axis(VirtualPad.LeftY, Off);
                h.Frames(4);
                Assert.Equal(0, p.rotation);
                VirtualPad.Axis(VirtualPad.LeftY, 0);
                VirtualPad.Axis(VirtualPad.LeftX, Full);
                h.Frames(4);
                VirtualPad.Axis(VirtualPad.LeftX, 0);
                // Four frames of full stick X turn the ship 30 degrees, 7.5 degrees a frame.
                Assert.Equal(MathHelper.ToRadians(30), p.rotation, 3);
                // The scheme is a field on the game that the player reads while flying, so
                // switching it mid-round takes effect at once: the stick's Y now adds another 30
                // degrees.
                h.Game.controlSchemeRotate = GameStart.ControlSchemeRotation.vertical;
                VirtualPad.Axis(VirtualPad.LeftY, Off);         // stick up
                h.Frames(4);
                VirtualPad.Axis(VirtualPad.LeftY, 0);
                Assert.Equal(MathHelper.ToRadians(60), p.rotation, 3);
                h.Game.controlSchemeRotate = GameStart.ControlSchemeRotation.horizontal;

                // A fires one shot with the single gun, three with the three-way gun.
                int shots = Shots(h);
                // Holding A for a single frame fires once.
                VirtualPad.Button(VirtualPad.A, true);
                h.Frame();
                VirtualPad.Button(VirtualPad.A, false);
                Assert.Equal(shots + 1, Shots(h));
                // The weapon is set directly, and the 0.6 s wait lets the gun become ready again
                // after the first shot.
                p.weaponKind = Player.ArtOfWeapon.ThreeWay;
                h.Seconds(0.6);
                shots = Shots(h);
                VirtualPad.Button(VirtualPad.A, true);
                h.Frame();
                VirtualPad.Button(VirtualPad.A, false);
                Assert.Equal(shots + 3, Shots(h));

                // A closed loop with LT held around Nu Earth (size S) takes it: 100 cash, its 20 %
                // on the bar, WELL DONE.
                Planet planet = NuEarth(h);
                Assert.Equal(100, ConquerNuEarth(h));
                // The planet takes the player's GameObjectsID when captured.
                Assert.Equal(p.GameObjectsID, planet.GameObjectsID);
                // A running elapsedConquered timer shows the capture banner has started.
                Assert.True((float)GameHarness.Field(a, "elapsedConquered") > 0);
                // The completion bar is updated on the frame after the capture.
                h.Frame();
                Assert.Equal(20, (int)GameHarness.Field(a, "completeRateP1"));
                // Letting LT go drops the trace and the round goes on.
                h.Frames(3);
                // The trace sits inside the private objConqWeaponP1 weapon, hence the two nested
                // field reads.
                Assert.Empty((List<Vector2>)GameHarness.Field(GameHarness.Field(a, "objConqWeaponP1"), "trace"));
                Assert.Equal(States.ActionPart, State);

                // The timer ends the round; after the banner each owned planet pays its value.
                int fund = p.fund;
                // With 0.5 s left, one second of frames runs the timer out and starts the end
                // banner.
                GameHarness.SetField(a, "time", TimeSpan.FromSeconds(0.5));
                h.Seconds(1);
                Assert.True((float)GameHarness.Field(a, "elapsedEndRound") > 0);
                // During the banner the fund has not changed yet; the payout comes with the switch
                // to the shop.
                Assert.Equal(fund, p.fund);
                Assert.True(h.Until(() => State == States.StrategyPart, 12));
                // One owned planet pays exactly its value.
                Assert.Equal(fund + planet.value, p.fund);
                // Reaching the shop has advanced the round counter to 2.
                Assert.Equal(2, h.Game.round);
            }
        }

        [Fact]
        public void StartPausesContinueResumesAndBackToMenuGoesToTheTitle()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                ActionPart a = Action(h);
                // One second of flight so the timer and position have moved before the pause.
                h.Seconds(1);
                Vector2 position = a.player.position;
                h.Press(VirtualPad.Start);
                Assert.True((bool)GameHarness.Field(a, "pause"));
                TimeSpan time = Time(h);
                // Thrust is held while paused; the timer and position must stay frozen anyway.
                VirtualPad.Axis(VirtualPad.RT, Full);
                h.Seconds(1);
                Assert.Equal(time, Time(h));
                Assert.Equal(position, a.player.position);
                h.Press(VirtualPad.A);                      // Continue Game
                Assert.False((bool)GameHarness.Field(a, "pause"));
                // After Continue, with RT still held, the timer counts down again and the ship
                // moves up.
                Assert.True(Time(h) < time);
                Assert.True(a.player.position.Y < position.Y);
                VirtualPad.Axis(VirtualPad.RT, Off);
                h.Press(VirtualPad.Start);
                // Down moves the pause menu from Continue Game to the next entry.
                h.Press(VirtualPad.Down);                   // Back To Menu
                h.Press(VirtualPad.A);
                Assert.Equal(States.Startscreen, State);
                // Leaving for the title from the pause menu leaves the round counter at 1.
                Assert.Equal(1, h.Game.round);
            }
        }

        [Fact]
        public void ShopBuysWithCashBUndoesAndTheTimerGoesToTheNextRound()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                EndRound(h, States.StrategyPart);
                // The first presses come 0.3 s after the shop opens.
                h.Seconds(0.3);
                object shop = Screen(h, "StrategyPart");
                // The shop holds the same Player object the next round uses; the Same check below
                // confirms it.
                Player p = (Player)GameHarness.Field(shop, "play");
                p.fund = 1300;
                h.Press(VirtualPad.A);                      // Speed up, 1000
                // Buying speed for 1000 raises it from 7.5 to 8.0.
                Assert.Equal(8.0f, p.speed);
                Assert.Equal(300, p.fund);
                // B undoes the last purchase and refunds its price in full.
                h.Press(VirtualPad.B);
                Assert.Equal(7.5f, p.speed);
                Assert.Equal(1300, p.fund);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);                      // Shield, 200
                Assert.True(p.shield);
                Assert.Equal(1100, p.fund);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.Left);
                // Speed is bought again, so the next round starts with speed 8.0, the shield and
                // 1300 − 200 − 1000 = 100 cash.
                h.Press(VirtualPad.A);
                // The shop's 45 s run out: the next round.
                Assert.InRange(((TimeSpan)GameHarness.Field(shop, "time")).TotalSeconds, 40, 45);
                // Waits out the whole shop timer with no further input.
                Assert.True(h.Until(() => State == States.ActionPart, 46));
                // One frame more before the new round's player and fields are read.
                h.Frame();
                Player next = Action(h).player;
                Assert.Same(p, next);
                Assert.Equal(8.0f, next.speed);
                Assert.True(next.shield);
                Assert.Equal(100, next.fund);
                // The action part's own round field has also moved to 2.
                Assert.Equal(2, (int)GameHarness.Field(Action(h), "round"));
            }
        }

        [Fact]
        public void SummaryOfAWonFifthRoundRaisesAndSavesTheLevelSoTheNextMapOpens()
        {
            string root;
            // Trial mode off lets the level be written to the save file; the finally block puts it
            // back for the other tests.
            Guide.SimulateTrialMode = false;
            try
            {
                using (GameHarness h = new GameHarness())
                {
                    // The storage root is kept so a second harness can open the same save.
                    root = h.StorageRoot;
                    ToRound(h);
                    // Marking the round as the fifth makes the round end go to the Summary instead
                    // of the shop.
                    GameHarness.SetField(Action(h), "round", 5);
                    ConquerNuEarth(h);
                    EndRound(h, States.Summary);
                    // The action part's completion rates are copied to the game for the summary:
                    // 20 for the player's one planet, 0 for the computer.
                    Assert.Equal(20, h.Game.completeRateP1);
                    Assert.Equal(0, h.Game.completeRateCPU);
                    h.Seconds(2.5);
                    // A won game does not show the retry choice.
                    Assert.False((bool)GameHarness.Field(Screen(h, "Summary"), "retryStart"));
                    h.Press(VirtualPad.Start);
                    Assert.Equal(States.ChooseMap, State);
                    Assert.Equal(2, h.Game.level);
                    // The level is stored in the save file as an XML Level element.
                    Assert.Contains("<Level>2</Level>", File.ReadAllText(Path.Combine(h.Container, "savegame.sav")));
                }
                using (GameHarness h = new GameHarness(root))
                {
                    h.ToTitleMenu();
                    // A fresh harness on the same storage loads level 2 by the time the title
                    // shows.
                    Assert.Equal(2, h.Game.level);
                    h.Press(VirtualPad.A);
                    // Melen, below Zeron, is now open and can be taken.
                    h.Press(VirtualPad.Down);
                    h.Press(VirtualPad.A);
                    Assert.Equal(States.ChooseStartPosition, State);
                    Assert.Equal("Melen", h.Game.ChosenMap.name);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>A loop of points around centre c, as the trace records them, 25 apart.</summary>
        static List<Vector2> Loop(Vector2 c, float r, int points)
        {
            // The angle step of 25 / r radians puts consecutive points 25 apart on the arc.
            // Example: r 255 gives about 0.098 rad per step and about 64 steps per turn, so 70
            // points pass the start again.
            return Enumerable.Range(0, points).Select(i => c + r * new Vector2((float)Math.Cos(i * 25.0 / r), (float)Math.Sin(i * 25.0 / r))).ToList();
        }

        [Fact]
        public void ConquestNeedsAClosedLoopWithinTheOrbitThatGoesRoundThePlanet()
        {
            using (GameHarness h = new GameHarness())
            {
                Texture2D tex = h.Game.Content.Load<Texture2D>("Textures/Planets/Nu Earth_S");
                // The planet is built directly from the S texture rather than taken from a running
                // round.
                Planet planet = new Planet(new Vector2(2200, 3300), tex.Width, tex.Height, tex, tex, 150, Color.White, 200, new RenbeRen.Map(), 20, 1);
                Vector2 c = planet.vecCenterReal;
                // The planet's radius comes out at 330.
                Assert.Equal(330, planet.radius);

                // The ship's trace: the loop closes once the tip comes back near an old point.
                object weapon = Activator.CreateInstance(typeof(ActionPart).Assembly.GetType("VelvoTix.ConquererWeapon"), tex, Color.White, 1280, 720, 1);
                // AddTrace takes two Vector2 arguments; the second is always passed as zero here.
                MethodInfo add = weapon.GetType().GetMethod("AddTrace", new[] { typeof(Vector2), typeof(Vector2) });
                List<Vector2> loop = Loop(c, 255, 70);
                int closed = -1;
                // Adds one point per frame, runs Update, and stops at the first point after which
                // IsCircleComplete is set.
                for (int i = 0; i < loop.Count && closed < 0; i++)
                {
                    add.Invoke(weapon, new object[] { loop[i], Vector2.Zero });
                    ((Sprite)weapon).Update(new GameTime());
                    closed = (bool)GameHarness.Field(weapon, "IsCircleComplete") ? i : -1;
                }
                // With about 64 points to a turn, the loop closes within a few points of one full
                // circle.
                Assert.InRange(closed, 60, 66);
                Assert.Equal(0, (int)GameHarness.Field(weapon, "StartNode"));
                // EndNode is one past the closing point, and this same start and end are then
                // passed to CheckIfConquered.
                Assert.Equal(closed + 1, (int)GameHarness.Field(weapon, "EndNode"));
                Assert.True(planet.CheckIfConquered(loop, 0, closed + 1, true));

                // Outside the orbit ring, or a loop beside the planet, takes nothing.
                List<Vector2> wide = Loop(c, 345, 88);
                Assert.False(planet.CheckIfConquered(wide, 0, wide.Count, true));
                // A loop of radius 70 centred 240 to the right of the centre is closed (18 points,
                // 450 along about 440) but does not go round the planet's centre.
                List<Vector2> beside = Loop(c + new Vector2(240, 0), 70, 18);
                Assert.False(planet.CheckIfConquered(beside, 0, beside.Count, true));

                // A trace of more than 300 points is dropped.
                for (int i = 0; i < 301; i++)
                {
                    add.Invoke(weapon, new object[] { new Vector2(i * 30, 0), Vector2.Zero });
                }
                ((Sprite)weapon).Update(new GameTime());
                Assert.Empty((List<Vector2>)GameHarness.Field(weapon, "trace"));
                ((Sprite)weapon).Update(new GameTime());        // the next frame looks in the empty trace
            }
        }

        [Fact]
        public void ShotsKillForTheirValueShieldsTakeOneHitAndADeadShipRespawnsAtItsEdge()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                Player p = Action(h).player;
                // An alien straight ahead is shot; once it has burnt out the player gets its value
                // and it starts again from its start point. The gun is ready after half a second.
                h.Seconds(0.6);
                Sprite alien = Objects(h).First(s => s.typ == Sprite.GameObjectType.Alien);
                // The alien is put 130 straight above the ship, which is heading up, so held A
                // hits it.
                alien.position = p.position + new Vector2(0, -130);
                VirtualPad.Button(VirtualPad.A, true);
                Assert.True(h.Until(() => !alien.alive, 1));
                VirtualPad.Button(VirtualPad.A, false);
                Assert.Equal(p.GameObjectsID, alien.KillerID);
                // The fund is still 0 when the alien dies; the value is paid only after it burns
                // out.
                Assert.Equal(0, p.fund);
                // A running respawn timer marks the burn-out; by then the value has been paid and
                // the alien is back at its start point.
                Assert.True(h.Until(() => alien.elapsedRespawn > 0, 4));
                Assert.Equal(alien.value, p.fund);
                Assert.Equal(alien.startpoint, alien.position);

                // A shield takes one hit.
                h.Seconds(1);
                Sprite rock = Objects(h).First(s => s.typ == Sprite.GameObjectType.Asteroid);
                // The shield is set directly and the asteroid is placed on the ship, so the two
                // collide within two frames.
                p.shield = true;
                rock.position = p.position;
                h.Frames(2);
                Assert.True(p.alive);
                Assert.False(p.shield);
                Assert.False(rock.alive);

                // Without one the ship blows up and comes back at its edge, alive after 3 s.
                VirtualPad.Axis(VirtualPad.RT, Full);
                h.Seconds(1);
                VirtualPad.Axis(VirtualPad.RT, Off);
                // The first asteroid is dead, so another live one is taken.
                rock = Objects(h).First(s => s.typ == Sprite.GameObjectType.Asteroid && s.alive);
                rock.position = p.position;
                h.Frames(2);
                Assert.False(p.alive);
                // The asteroid that hit the ship is recorded as its killer.
                Assert.Equal(rock.GameObjectsID, p.KillerID);
                // Back at its edge it coasts up along its heading.
                Assert.True(h.Until(() => p.position.X == 2000 && p.position.Y > 3960, 4));
                // It stays in the object list while dead.
                Assert.Contains(p, Objects(h));
                Assert.False(p.alive);
                Assert.True(h.Until(() => p.alive, 4));

                // An asteroid on the map's edge is out of bounds like one stepping over it.
                rock = Objects(h).First(s => s.typ == Sprite.GameObjectType.Asteroid && s.alive);
                // X 0 lies on the map's edge, and one frame is enough for the asteroid to die
                // there.
                rock.position = new Vector2(0, 500);
                h.Frame();
                Assert.False(rock.alive);
            }
        }

        [Fact]
        public void ShopChargesItsPricesAndRefusesWhatTheCashDoesNotCover()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                // Capturing Nu Earth gives the shop a planet to upgrade.
                ConquerNuEarth(h);
                EndRound(h, States.StrategyPart);
                h.Seconds(0.3);
                object shop = Screen(h, "StrategyPart");
                Player p = (Player)GameHarness.Field(shop, "play");
                // The player owns exactly one planet, the one the satellite and orbit purchases
                // below apply to.
                Sprite planet = Assert.Single(p.ConqPlanets);

                // Speed and power bought in an earlier visit: 999 cash buys neither speed (1000)
                // nor power (1500), at the top step A buys nothing, and B has nothing of this
                // visit to undo.
                p.speed = 8.0f;
                p.PowerUpRange = 350;
                p.fund = 999;
                h.Press(VirtualPad.A);
                Assert.False((bool)GameHarness.Field(shop, "noMoney"));    // "not enough money"
                h.Press(VirtualPad.B);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                Assert.False((bool)GameHarness.Field(shop, "powerUpOnline"));  // nothing to tell the other side
                h.Press(VirtualPad.B);
                Assert.Equal(8.0f, p.speed);
                Assert.Equal(350, p.PowerUpRange);
                // Nothing changed after the A and B presses on either item.
                Assert.Equal(999, p.fund);
                // At speed 9.5 and power range 650 even 5000 cash buys nothing on either item.
                p.speed = 9.5f;
                p.PowerUpRange = 650;
                p.fund = 5000;
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.B);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.B);
                Assert.Equal(9.5f, p.speed);
                Assert.Equal(650, p.PowerUpRange);
                Assert.Equal(5000, p.fund);
                // The power range goes back to 350 so power can be bought further down.
                p.PowerUpRange = 350;

                // Satellites for the owned planet: 50, 100, 200, three at most.
                p.fund = 1000;
                // Up moves to the satellite row; A twice, Right, A, Right and A twice press buy
                // five times, but only three satellites are sold.
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.A);
                Assert.Equal(3, planet.countSatelllite);
                // 1000 − 50 − 100 − 200 = 650.
                Assert.Equal(650, p.fund);
                // The new satellites are queued on the game's NewGameObjects, tied to the owned
                // planet.
                Assert.Equal(3, h.Game.NewGameObjects.Count(s => s.typ == Sprite.GameObjectType.DefenseSatellite && s.planet == planet));

                // The smaller orbit costs 600, the much smaller one 1200.
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.A);
                Assert.Equal(50, p.fund);
                // 650 − 600 = 50, and the planet's orbit is now 145.
                Assert.Equal(145, planet.orbit);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                // With 50 left the 1200 orbit is refused: cash and orbit are unchanged.
                Assert.Equal(50, p.fund);
                Assert.Equal(145, planet.orbit);
                h.Press(VirtualPad.B);

                // Power 1500, the three-way gun 2000, the double gun 1500.
                p.fund = 5000;
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                // Power for 1500 raises the range from 350 to 450 and sets the frequency to 0.4.
                Assert.Equal(450, p.PowerUpRange);
                Assert.Equal(0.4f, p.PowerUpFrequence);
                Assert.Equal(3500, p.fund);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                Assert.Equal(Player.ArtOfWeapon.ThreeWay, p.weaponKind);
                // The three-way gun costs 2000: 3500 − 2000 = 1500.
                Assert.Equal(1500, p.fund);
                h.Press(VirtualPad.Right);
                h.Press(VirtualPad.A);
                Assert.Equal(Player.ArtOfWeapon.Beam, p.weaponKind);
                // The double gun appears as ArtOfWeapon.Beam and costs 1500, leaving 0.
                Assert.Equal(0, p.fund);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.A);
                Assert.False((bool)GameHarness.Field(shop, "noMoney"));
                // With 0 cash, buying the three-way gun again leaves the double gun in place.
                Assert.Equal(Player.ArtOfWeapon.Beam, p.weaponKind);

                // The rival buys the smaller orbit (500) only with the money for it.
                Competitors rival = h.Game.comp1;
                // A planet is added to the rival only for this check and removed afterwards, so
                // the next round is unaffected.
                Planet other = new Planet(new Vector2(600, 600), planet.texture.Width, planet.texture.Height, planet.texture, planet.texture, 160, Color.White, 600, new RenbeRen.Map(), 30, 99);
                rival.ConqPlanets.Add(other);
                MethodInfo orbit = shop.GetType().GetMethod("UpgradePlanetOrbit", BindingFlags.NonPublic | BindingFlags.Instance);
                object[] args = { rival.ConqPlanets.Count - 1, rival };
                rival.fund = 499;
                orbit.Invoke(shop, args);
                // At 499 the purchase is refused: cash and orbit are untouched.
                Assert.Equal(499, rival.fund);
                Assert.False(other.smallOrbit);
                rival.fund = 500;
                orbit.Invoke(shop, args);
                // At exactly 500 it is bought and the cash drops to 0.
                Assert.Equal(0, rival.fund);
                Assert.True(other.smallOrbit);
                rival.ConqPlanets.Remove(other);

                // Start leaves the shop; the next round has the satellites and the smaller orbit.
                h.Press(VirtualPad.B);
                h.Press(VirtualPad.Start);
                Assert.Equal(States.ActionPart, State);
                h.Frame();
                // Satellites are matched by the planet's position, not by the planet object.
                Assert.Equal(3, Objects(h).Count(s => s.typ == Sprite.GameObjectType.DefenseSatellite && s.planet.position == planet.position));
                // In the next round Nu Earth's radius is 325.
                Assert.Equal(325, NuEarth(h).radius);
            }
        }

        [Fact]
        public void AMapOpensOnceTheLevelReachesItsStageAndOnlyWinningTheLatestStageRaisesIt()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToTitleMenu();
                // The level is set directly, so only stages up to 2 are open.
                h.Game.level = 2;
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.Down);
                h.Press(VirtualPad.Right);
                // Down and Right move to Kopro, which stays refused at level 2.
                h.Press(VirtualPad.A);                      // Kopro, stage 3
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.A);                      // Melen, stage 2
                Assert.Equal(States.ChooseStartPosition, State);
                RenbeRen.Map melen = h.Game.ChosenMap;

                // The summary of a won game on an earlier stage leaves the level; on the latest
                // stage it raises it, and in trial mode it is not saved.
                h.Game.ChosenMap = new RenbeRen.Map { name = "Zeron", stage = 1 };
                ShowSummary(h, 20, 10);
                h.Press(VirtualPad.Start);
                Assert.Equal(States.ChooseMap, State);
                Assert.Equal(2, h.Game.level);
                h.Game.ChosenMap = melen;
                ShowSummary(h, 20, 10);
                h.Press(VirtualPad.Start);
                // A won summary on Melen, whose stage equals the level, raises the level from 2 to
                // 3.
                Assert.Equal(3, h.Game.level);
                // The save file still holds level 1.
                Assert.Contains("<Level>1</Level>", File.ReadAllText(Path.Combine(h.Container, "savegame.sav")));

                // A lost one does not go on with Start but offers RETRY: NO goes to the title, YES
                // plays the map again from round 1.
                ShowSummary(h, 10, 20);
                h.Press(VirtualPad.Start);
                // After a lost game Start leaves the summary in place.
                Assert.Equal(States.Summary, State);
                h.Seconds(2);
                // The retry choice appears two seconds after the summary opens.
                Assert.True((bool)GameHarness.Field(Screen(h, "Summary"), "retryStart"));
                // A with the choice left as it is answers NO: back to the title with the level
                // kept at 3.
                h.Press(VirtualPad.A);
                Assert.Equal(States.Startscreen, State);
                Assert.Equal(3, h.Game.level);
                ShowSummary(h, 10, 20);
                h.Seconds(2);
                // Up moves the choice to YES.
                h.Press(VirtualPad.Up);
                h.Press(VirtualPad.A);
                Assert.Equal(States.ActionPart, State);
                Assert.Equal(1, h.Game.round);
                // The retry restarts the same map at round 1 as a new game.
                Assert.True(h.Game.newGame);
            }
        }

        /// <summary>
        /// Sets the completion rates, then forces the state to Summary with IsStateChanged set so
        /// the manager switches on the next frame. Three frames let the summary screen pick up the
        /// new rates; a higher P1 rate shows a won game.
        /// </summary>
        static void ShowSummary(GameHarness h, int p1, int cpu)
        {
            h.Game.completeRateP1 = p1;
            h.Game.completeRateCPU = cpu;
            GameStatesManager.ActState = States.Summary;
            GameStatesManager.IsStateChanged = true;
            h.Frames(3);
        }
    }
}
