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
    /// Jobs 5-8: map choice, start position, the action round, pause, the shop and the summary,
    /// then the rules they rest on. The pad is driven as a player drives it.
    /// </summary>
    public class CampaignTests
    {
        // SDL maps a trigger's whole axis range onto 0..1: -32768 is let go, 0 is half pressed.
        const short Off = -32768, Full = 32767;

        static States State { get { return GameStatesManager.ActState; } }

        static readonly MethodInfo runQueued = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);

        static object Get(object o, string name)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            FieldInfo f = o.GetType().GetField(name, any);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, any).GetValue(o);
        }

        static object Screen(GameHarness h, string name) { return h.Game.Components.First(c => c.GetType().Name == name); }
        static ActionPart Action(GameHarness h) { return h.Game.Components.OfType<ActionPart>().Single(); }
        static List<Sprite> Objects(GameHarness h) { return ((GameObjectsContainer)Get(Action(h), "objects")).GetObjects(); }
        static TimeSpan Time(GameHarness h) { return (TimeSpan)Get(Action(h), "time"); }
        static int Shots(GameHarness h) { return Objects(h).Count(s => s.typ == Sprite.GameObjectType.Shoot && s.GameObjectsID == Action(h).player.GameObjectsID); }
        static Planet NuEarth(GameHarness h) { return Objects(h).OfType<Planet>().Single(p => p.position == new Vector2(2200, 3300)); }

        /// <summary>Title, Campaign, Zeron, the bottom edge, Loading, until the round runs.</summary>
        static void ToRound(GameHarness h)
        {
            h.ToTitleMenu();
            h.Press(VirtualPad.A);
            h.Press(VirtualPad.A);
            h.Frames(6);
            h.Press(VirtualPad.A);
            Loaded(h);
        }

        static void Loaded(GameHarness h)
        {
            Assert.Equal(States.Loading, State);
            // The loading thread's textures are made on this thread: work them off between frames.
            Assert.True(h.Until(() =>
            {
                Stopwatch t = Stopwatch.StartNew();
                while (!h.Game.allComponentsLoaded && t.ElapsedMilliseconds < 30) { runQueued.Invoke(null, null); }
                return State == States.ActionPart;
            }, 30));
        }

        /// <summary>
        /// Flies the ship clockwise around centre c at distance r with RT and the left stick, as a
        /// player does; LT is held once the ship is on the circle, and let go at the end.
        /// </summary>
        static bool Circle(GameHarness h, Vector2 c, float r, Func<bool> done, double seconds)
        {
            bool onCircle = false;
            VirtualPad.Axis(VirtualPad.RT, Full);
            bool result = h.Until(() =>
            {
                Player p = Action(h).player;
                Vector2 d = p.position - c;
                float want = (float)Math.Atan2(d.Y, d.X) + MathHelper.PiOver2 + MathHelper.Clamp((d.Length() - r) / 60f, -1.2f, 1.2f);
                float err = MathHelper.WrapAngle(want - (float)Math.Atan2(p.direction.Y, p.direction.X));
                VirtualPad.Axis(VirtualPad.LeftX, (short)(err > 0.13f ? Full : err < -0.13f ? -Full : 0));
                onCircle |= Math.Abs(d.Length() - r) < 15;
                VirtualPad.Axis(VirtualPad.LT, onCircle ? Full : Off);
                return done();
            }, seconds);
            VirtualPad.Axis(VirtualPad.RT, Off);
            VirtualPad.Axis(VirtualPad.LeftX, 0);
            return result;
        }

        /// <summary>Circles Nu Earth, the small planet next to the bottom edge, until the player owns it.</summary>
        static int ConquerNuEarth(GameHarness h)
        {
            Player p = Action(h).player;
            Planet planet = NuEarth(h);
            int before = p.fund, bonus = 0;
            Assert.True(Circle(h, planet.vecCenterReal, 255, () =>
            {
                bool owned = p.ConqPlanets.Contains(planet);
                if (!owned)
                {
                    before = p.fund;
                }
                bonus = p.fund - before;
                return owned;
            }, 40));
            VirtualPad.Axis(VirtualPad.LT, Off);
            return bonus;
        }

        static void EndRound(GameHarness h, States next)
        {
            GameHarness.SetField(Action(h), "time", TimeSpan.FromSeconds(0.1));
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
                Assert.Equal("Zeron", Get(map, "star").ToString());
                VirtualPad.Axis(VirtualPad.LeftY, Full);        // stick down
                h.Frames(3);
                VirtualPad.Axis(VirtualPad.LeftY, 0);
                h.Frames(9);
                Assert.Equal("Melen", Get(map, "star").ToString());
                h.Press(VirtualPad.Right);
                Assert.Equal("Kopro", Get(map, "star").ToString());
                // Level 1 opens stage 1 only: Kopro (3) and Melen (2) are refused.
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.Left);
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.B);
                Assert.Equal(States.Startscreen, State);
                h.Press(VirtualPad.A);
                Assert.Equal("Zeron", Get(map, "star").ToString());
                h.Press(VirtualPad.A);
                Assert.Equal(States.ChooseStartPosition, State);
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
                Assert.Equal(GameStart.StartPunkt.unten, h.Game.startPointPlayer);
                h.Press(VirtualPad.Left);
                Assert.Equal(GameStart.StartPunkt.links, h.Game.startPointPlayer);
                h.Press(VirtualPad.B);
                Assert.Equal(States.ChooseMap, State);
                h.Press(VirtualPad.A);
                Assert.Equal(GameStart.StartPunkt.unten, h.Game.startPointPlayer);
                h.Press(VirtualPad.Up);
                Assert.Equal(GameStart.StartPunkt.oben, h.Game.startPointPlayer);
                h.Frames(6);
                h.Press(VirtualPad.A);
                Assert.Equal(States.Loading, State);
                Assert.True(h.Game.newGame);
                Loaded(h);
                Assert.Equal(new Vector2(2000, 20), Action(h).player.position);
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
                Assert.Equal(new Vector2(2000, 3980), p.position);
                Assert.InRange(Time(h).TotalSeconds, 99, 100);

                VirtualPad.Axis(VirtualPad.RT, Full);
                h.Frames(10);
                VirtualPad.Axis(VirtualPad.RT, Off);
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
                Assert.Equal(MathHelper.ToRadians(30), p.rotation, 3);
                h.Game.controlSchemeRotate = GameStart.ControlSchemeRotation.vertical;
                VirtualPad.Axis(VirtualPad.LeftY, Off);         // stick up
                h.Frames(4);
                VirtualPad.Axis(VirtualPad.LeftY, 0);
                Assert.Equal(MathHelper.ToRadians(60), p.rotation, 3);
                h.Game.controlSchemeRotate = GameStart.ControlSchemeRotation.horizontal;

                // A fires one shot with the single gun, three with the three-way gun.
                int shots = Shots(h);
                VirtualPad.Button(VirtualPad.A, true);
                h.Frame();
                VirtualPad.Button(VirtualPad.A, false);
                Assert.Equal(shots + 1, Shots(h));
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
                Assert.Equal(p.GameObjectsID, planet.GameObjectsID);
                Assert.True((float)Get(a, "elapsedConquered") > 0);
                h.Frame();
                Assert.Equal(20, (int)Get(a, "completeRateP1"));
                // Letting LT go drops the trace and the round goes on.
                h.Frames(3);
                Assert.Empty((List<Vector2>)Get(Get(a, "objConqWeaponP1"), "trace"));
                Assert.Equal(States.ActionPart, State);

                // The timer ends the round; after the banner each owned planet pays its value.
                int fund = p.fund;
                GameHarness.SetField(a, "time", TimeSpan.FromSeconds(0.5));
                h.Seconds(1);
                Assert.True((float)Get(a, "elapsedEndRound") > 0);
                Assert.Equal(fund, p.fund);
                Assert.True(h.Until(() => State == States.StrategyPart, 12));
                Assert.Equal(fund + planet.value, p.fund);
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
                h.Seconds(1);
                Vector2 position = a.player.position;
                h.Press(VirtualPad.Start);
                Assert.True((bool)Get(a, "pause"));
                TimeSpan time = Time(h);
                VirtualPad.Axis(VirtualPad.RT, Full);
                h.Seconds(1);
                Assert.Equal(time, Time(h));
                Assert.Equal(position, a.player.position);
                h.Press(VirtualPad.A);                      // Continue Game
                Assert.False((bool)Get(a, "pause"));
                Assert.True(Time(h) < time);
                var st = Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One);
                Assert.True(a.player.position.Y < 3980, a.player.position + " " + a.player.alive + " " + st.Triggers.Right + " " + Get(a, "pause") + " " + a.player.direction + " " + a.player.speed);
                VirtualPad.Axis(VirtualPad.RT, Off);
                h.Press(VirtualPad.Start);
                h.Press(VirtualPad.Down);                   // Back To Menu
                h.Press(VirtualPad.A);
                Assert.Equal(States.Startscreen, State);
                Assert.Equal(1, h.Game.round);
            }
        }

        [Fact]
        public void ShopBuysWithCashBUndoesAndStartGoesToTheNextRound()
        {
            using (GameHarness h = new GameHarness())
            {
                ToRound(h);
                EndRound(h, States.StrategyPart);
                h.Seconds(0.3);
                object shop = Screen(h, "StrategyPart");
                Player p = (Player)Get(shop, "play");
                p.fund = 1300;
                h.Press(VirtualPad.A);                      // Speed up, 1000
                Assert.Equal(8.0f, p.speed);
                Assert.Equal(300, p.fund);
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
                h.Press(VirtualPad.A);
                h.Press(VirtualPad.Start);
                Assert.Equal(States.ActionPart, State);
                h.Frame();
                Player next = Action(h).player;
                Assert.Same(p, next);
                Assert.Equal(8.0f, next.speed);
                Assert.True(next.shield);
                Assert.Equal(100, next.fund);
                Assert.Equal(2, (int)Get(Action(h), "round"));
            }
        }

        [Fact]
        public void SummaryOfAWonFifthRoundRaisesAndSavesTheLevelSoTheNextMapOpens()
        {
            string root;
            Guide.SimulateTrialMode = false;
            try
            {
                using (GameHarness h = new GameHarness())
                {
                    root = h.StorageRoot;
                    ToRound(h);
                    GameHarness.SetField(Action(h), "round", 5);
                    ConquerNuEarth(h);
                    EndRound(h, States.Summary);
                    Assert.Equal(20, h.Game.completeRateP1);
                    Assert.Equal(0, h.Game.completeRateCPU);
                    h.Seconds(2.5);
                    Assert.False((bool)Get(Screen(h, "Summary"), "retryStart"));
                    h.Press(VirtualPad.Start);
                    Assert.Equal(States.ChooseMap, State);
                    Assert.Equal(2, h.Game.level);
                    Assert.Contains("<Level>2</Level>", File.ReadAllText(Path.Combine(h.Container, "savegame.sav")));
                }
                using (GameHarness h = new GameHarness(root))
                {
                    h.ToTitleMenu();
                    Assert.Equal(2, h.Game.level);
                    h.Press(VirtualPad.A);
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
    }
}
