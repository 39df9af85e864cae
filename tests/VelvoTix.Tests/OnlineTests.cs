/*
 * Online play is tested in two ways: two Networking objects in one process check that a guest
 * finds only a host of the same filter and that a gamer leaving ends the session on the other
 * side; then the whole game, run by GameHarness, hosts a match while the test plays the guest as a
 * Peer, writing the packets the screens write and reading what the host sends. Play moves frames
 * with the peer sending and pumping, WhilePumped keeps a host updated on another thread while a
 * blocking call runs, and Pump alternates the sides' updates. Every test reads the static
 * ActState, so they depend on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;
using States = VelvoTix.GameStatesManager.GameStates;

namespace VelvoTix.Tests
{
    /// <summary>Online play, against the session stand-in on a port of the tests' own.</summary>
    public class OnlineTests
    {
        /// <summary>
        /// Static, so it shows whichever game last changed state; the harness's assembly attribute
        /// turns off parallel tests, which keeps this meaningful.
        /// </summary>
        static States State { get { return GameStatesManager.ActState; } }

        public OnlineTests()
        {
            // xunit makes a new instance for each test, so the port is set before any Networking
            // object or session of that test exists.
            Environment.SetEnvironmentVariable("VELVOTIX_NET_PORT", "38791");
        }

        /// <summary>The other copy of the game, played by the test through a session of the stand-in.</summary>
        sealed class Peer : IDisposable
        {
            /// <summary>
            /// Set by an object initializer when the peer is made; Me, Pump and Dispose all need
            /// it.
            /// </summary>
            public NetworkSession Session;
            readonly PacketWriter writer = new PacketWriter();
            readonly PacketReader reader = new PacketReader();
            /// <summary>The other side's packets, oldest first, each read from its start.</summary>
            public readonly List<BinaryReader> Received = new List<BinaryReader>();

            /// <summary>
            /// The peer joins with a single local gamer, so index 0 is the only one.
            /// </summary>
            public LocalNetworkGamer Me { get { return Session.LocalGamers[0]; } }

            public void Send(Action<PacketWriter> write)
            {
                write(writer);
                // ReliableInOrder, so when a packet is sent each frame the host reads them in the
                // order they were written.
                Me.SendData(writer, SendDataOptions.ReliableInOrder);
            }

            /// <summary>Pumps the session and keeps what the other side sent, as the screens do.</summary>
            public void Pump()
            {
                Session.Update();
                // The session is checked again on each pass, so draining stops as soon as it has
                // been disposed.
                while (Session != null && !Session.IsDisposed && Me.IsDataAvailable)
                {
                    NetworkGamer sender;
                    Me.ReceiveData(reader, out sender);
                    // The peer's own packets are dropped, which leaves only what the host sent.
                    if (!sender.IsLocal)
                    {
                        // The bytes are copied into a stream of their own because the shared
                        // reader is refilled by the next ReceiveData.
                        Received.Add(new BinaryReader(new MemoryStream(reader.ReadBytes(reader.Length))));
                    }
                }
            }

            /// <summary>The last packet of that screen's type, positioned after the type.</summary>
            public BinaryReader Last(GameStart.packetType type)
            {
                // Walks backwards, so the newest match wins; each stream is rewound first because
                // an earlier Last or assertion may have moved it.
                for (int i = Received.Count - 1; i >= 0; i--)
                {
                    Received[i].BaseStream.Position = 0;
                    if (Received[i].ReadInt32() == (int)type)
                    {
                        // Left just after the type int, so the caller reads the payload fields in
                        // order.
                        return Received[i];
                    }
                }
                // Null means no such packet has arrived yet, which the Play conditions use as a
                // wait.
                return null;
            }

            public void Dispose()
            {
                Session.Dispose();
            }
        }

        static NetworkSessionProperties Filter(int skill)
        {
            NetworkSessionProperties p = new NetworkSessionProperties();
            // Slot 0 holds the skill filter; the host made through the menu with the Novice filter
            // is found with Filter(1).
            p[0] = skill;
            return p;
        }

        /// <summary>Frames until done, the peer sending its packet (if any) and pumping each frame.</summary>
        static bool Play(GameHarness h, Peer peer, Func<bool> done, double seconds, Action<PacketWriter> packet = null)
        {
            // Runs about seconds / 0.03 frames: for 2 seconds, i goes from 0 to 66, which makes 67
            // frames, then one last check.
            for (int i = 0; i * 0.03 < seconds; i++)
            {
                if (done())
                {
                    return true;
                }
                if (packet != null)
                {
                    // The packet is sent again on every frame, as a peer playing along would send
                    // it, until done holds.
                    peer.Send(packet);
                }
                h.Frame();
                // Pumped after the host's frame, so a reply the host sent in that frame is in
                // Received for the next check.
                peer.Pump();
            }
            return done();
        }

        /// <summary>Pumps the session on another thread, a frame each 16 ms, while the action runs.</summary>
        static void WhilePumped(Networking side, Action action)
        {
            // A captured local, read and written through Volatile so the pump thread sees the
            // stop.
            bool stop = false;
            Thread pump = new Thread(() =>
            {
                while (!Volatile.Read(ref stop))
                {
                    // The action blocks the test thread (FindSession), so the host's side is
                    // updated from here in the meantime.
                    side.UpdateNetwork();
                    Thread.Sleep(16);
                }
            });
            pump.Start();
            try
            {
                action();
            }
            finally
            {
                // In finally, so the pump thread stops and is joined even when the action throws,
                // and nothing touches the host afterwards.
                Volatile.Write(ref stop, true);
                pump.Join();
            }
        }

        /// <summary>Frames of both sides' pumps until the condition holds.</summary>
        static bool Pump(Func<bool> done, params Networking[] sides)
        {
            // At most 100 rounds of a 10 ms sleep plus one update of each side, a little over a
            // second, then a final check.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(10);
                foreach (Networking side in sides)
                {
                    side.UpdateNetwork();
                }
            }
            return done();
        }

        [Fact]
        public void FindSessionJoinsOnlyAHostOfTheSameFilter()
        {
            Networking host = new Networking();
            Networking guest = new Networking();
            // No host: the menu shows "No session found" for a null session.
            guest.FindSession(1);
            // With no host running, the search leaves the session null.
            Assert.Null(guest.session);
            host.CreateNetGame(2, true);
            try
            {
                // The host uses filter 2, so a search with filter 1 must not join it.
                WhilePumped(host, () => guest.FindSession(1));
                Assert.Null(guest.session);
                WhilePumped(host, () => guest.FindSession(2));
                Assert.NotNull(guest.session);
                // Each side needs a few pumps before it lists both gamers.
                Assert.True(Pump(() => host.session.AllGamers.Count == 2 && guest.session.AllGamers.Count == 2, host, guest));
                // Exactly one gamer is both host and local on the host's side, and on the guest's
                // side the host is remote.
                Assert.Single(host.session.AllGamers, g => g.IsHost && g.IsLocal);
                Assert.Single(guest.session.AllGamers, g => g.IsHost && !g.IsLocal);
                Assert.False(guest.session.IsHost);
            }
            finally
            {
                // Null-conditional, because a failing assertion can leave either session unset.
                guest.session?.Dispose();
                host.session?.Dispose();
            }
        }

        [Fact]
        public void AGamerLeavingEndsTheSessionOnTheOtherSide()
        {
            // The same check twice: first the guest leaves, then the host.
            foreach (bool hostLeaves in new[] { false, true })
            {
                Networking host = new Networking();
                Networking guest = new Networking();
                host.CreateNetGame(0, false);
                try
                {
                    WhilePumped(host, () => guest.FindSession(0));
                    Assert.True(Pump(() => host.session.AllGamers.Count == 2, host, guest));
                    Networking leaving = hostLeaves ? host : guest, staying = hostLeaves ? guest : host;
                    // The leaving side disposes and clears its own field, so only the staying
                    // side's handling is under test.
                    leaving.session.Dispose();
                    leaving.session = null;
                    // GamerLeft (and on a guest SessionEnded) disposes and clears the session, on
                    // which each screen leaves the match (to the title; from the summary, to the
                    // online menu).
                    Assert.True(Pump(() => staying.session == null, staying));
                }
                finally
                {
                    guest.session?.Dispose();
                    host.session?.Dispose();
                }
            }
        }

        static Action<PacketWriter> Ready(GameStart.packetType type, bool ready)
        {
            // The type int, then one bool: the layout the assertion on the host's Multiplayer
            // packet reads back.
            return w => { w.Write((int)type); w.Write(ready); };
        }

        /// <summary>The round's packet as ActionPart writes it.</summary>
        static Action<PacketWriter> Round(Vector2 position, bool shoot, Vector2 conquered, bool ready)
        {
            // Field for field in the order ActionPart reads them; only position, shoot, conquered
            // and ready vary, and every other field has a fixed value.
            return w =>
            {
                w.Write((int)GameStart.packetType.Action);
                w.Write(position);
                w.Write(new Vector2(0, -1));
                w.Write(shoot);
                w.Write(false);
                w.Write(false);
                w.Write(conquered);
                w.Write(0f);
                w.Write(false);
                w.Write(Vector2.Zero);
                w.Write(ready);
            };
        }

        /// <summary>The shop's packet as StrategyPart writes it: weapon, satellite, planet (the first),
        /// shield, two orbit steps, power up, power down, ready.</summary>
        static Action<PacketWriter> Shop(bool shield, bool smallOrbit, bool ready)
        {
            return w =>
            {
                w.Write((int)GameStart.packetType.Strategy);
                // Weapon OneWay, satellite 0 and planet 0, the first planet.
                w.Write((int)Player.ArtOfWeapon.OneWay);
                w.Write(0);
                w.Write(0);
                w.Write(shield);
                w.Write(smallOrbit);
                w.Write(false);
                w.Write(false);
                w.Write(false);
                w.Write(ready);
            };
        }

        [Fact]
        public void TheHostPlaysAMatchAgainstTheOtherCopyToTheSummary()
        {
            // Trial mode blocks the online menu (see the trial test in TitleTests); the finally
            // block sets it back to true for the other tests.
            Guide.SimulateTrialMode = false;
            GameHarness h = null;
            try
            {
                // h is assigned here so the finally block can still reach the game's session if an
                // assertion fails.
                using (h = new GameHarness())
                {
                    h.ToTitleMenu();
                    // Down from the first title entry, then A, opens the online menu.
                    h.Press(VirtualPad.Down);
                    h.Press(VirtualPad.A);
                    Assert.Equal(States.OnlineMenu, State);
                    // Filter Novice, private slot, Create.
                    h.Press(VirtualPad.Down);
                    h.Press(VirtualPad.Down);
                    h.Press(VirtualPad.A);
                    h.Press(VirtualPad.Down);
                    h.Press(VirtualPad.A);
                    h.Press(VirtualPad.Up);
                    h.Press(VirtualPad.Up);
                    h.Press(VirtualPad.A);
                    // Made by Create in the menu above; the host's side of every later check.
                    NetworkSession session = h.Game.netGame.session;
                    Assert.True(session.IsHost);
                    // Searches with the same skill filter the host chose and joins the first
                    // result; with no result the index throws.
                    using (Peer guest = new Peer { Session = NetworkSession.Join(NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, Filter(1))[0]) })
                    {
                        // The lobby: both listed, both ready.
                        Assert.True(Play(h, guest, () => session.AllGamers.Count == 2, 2));
                        // The remote gamer, who is not the host.
                        Assert.Single(session.AllGamers, g => !g.IsLocal && !g.IsHost);
                        // The host's ready; the guest sends its own ready on each frame until the
                        // map choice opens.
                        h.Press(VirtualPad.A);
                        Assert.True(Play(h, guest, () => State == States.ChooseMap, 2, Ready(GameStart.packetType.Multiplayer, true)));
                        // The host's last lobby packet carries true, its ready.
                        Assert.True(guest.Last(GameStart.packetType.Multiplayer).ReadBoolean());

                        // The host picks Bromo; the guest is told, then the host picks its edge.
                        h.Seconds(0.4);
                        // One step right, then A, selects Bromo.
                        h.Press(VirtualPad.Right);
                        h.Press(VirtualPad.A);
                        Assert.Equal("Bromo", h.Game.ChosenMap.name);
                        h.Press(VirtualPad.Left);        // the cursor stays while the choice is sent
                        Assert.True(Play(h, guest, () => State == States.ChooseStartPosition, 4));
                        BinaryReader map = guest.Last(GameStart.packetType.ChooseMap);
                        // Read past the type: a bool, then an int, both pinned to what the host
                        // sent for this choice.
                        Assert.False(map.ReadBoolean());
                        Assert.Equal(8, map.ReadInt32());
                        h.Seconds(0.5);
                        h.Press(VirtualPad.A);
                        // The host's edge arrives as true, then unten.
                        Assert.True(Play(h, guest, () => guest.Last(GameStart.packetType.ChoosePos) != null, 1));
                        BinaryReader edge = guest.Last(GameStart.packetType.ChoosePos);
                        Assert.True(edge.ReadBoolean());
                        Assert.Equal((int)GameStart.StartPunkt.unten, edge.ReadInt32());
                        // The guest answers with its own edge, oben, on each frame until the game
                        // is loading.
                        Assert.True(Play(h, guest, () => State == States.Loading, 2, w =>
                        {
                            w.Write((int)GameStart.packetType.ChoosePos);
                            w.Write(true);
                            w.Write((int)GameStart.StartPunkt.oben);
                        }));
                        // The host stores the guest's edge as player 2's start.
                        Assert.Equal(GameStart.StartPunkt.oben, h.Game.startPointPlayer2);
                        // The guest reports itself loaded on each frame; loading may take up to 30
                        // seconds.
                        Assert.True(Play(h, guest, () => State == States.ActionPart, 30, Ready(GameStart.packetType.Loading, true)));

                        // Round 1: the other ship moves, shoots once and takes a planet.
                        ActionPart action = (ActionPart)GameHarness.Field(h.Game, "action");
                        h.Frames(2);
                        // Read after two frames of the round, from the screen's private fields.
                        Player player2 = (Player)GameHarness.Field(action, "player2");
                        List<Sprite> objects = ((GameObjectsContainer)GameHarness.Field(action, "objects")).GetObjects();
                        // The first planet in the object list is the one the guest claims.
                        Sprite planet = objects.First(o => o.typ == Sprite.GameObjectType.Planet);
                        Vector2 at = new Vector2(1000, 1000);
                        // The host must place the remote ship exactly at the sent position; the
                        // packet also shoots once and names the planet's position as conquered.
                        Assert.True(Play(h, guest, () => player2.position == at, 1, Round(at, true, planet.position, false)));
                        // The shot appears as a Weapon carrying player 2's object ID.
                        Assert.Contains(objects, o => o is Weapon && o.GameObjectsID == player2.GameObjectsID);
                        Assert.Contains(planet, player2.ConqPlanets);
                        // The conquered planet takes on its owner's object ID.
                        Assert.Equal(player2.GameObjectsID, planet.GameObjectsID);
                        // The host sent at least one round packet of its own; the predicate
                        // rewinds each stream before reading its type.
                        Assert.Contains(guest.Received, r => { r.BaseStream.Position = 0; return r.ReadInt32() == (int)GameStart.packetType.Action; });

                        // The round ends (its banner cut short); when both have counted their
                        // planets, the shop.
                        GameHarness.SetField(action, "time", TimeSpan.Zero);
                        h.Frames(2);
                        GameHarness.SetField(action, "elapsedEndRound", 6.9f);
                        // The guest keeps sending ready with no conquest until the shop opens.
                        Assert.True(Play(h, guest, () => State == States.StrategyPart, 15, Round(at, false, Vector2.Zero, true)));
                        // A shop packet with the shield set turns the host's copy of player 2's
                        // shield on.
                        Assert.True(Play(h, guest, () => h.Game.playe2.shield, 1, Shop(true, false, false)));
                        // The other side's smaller orbit for its first planet shrinks it here too.
                        int orbit = planet.orbit;
                        // Sent once and not on every frame, so the smaller orbit is applied once:
                        // the orbit must end exactly 5 less than before.
                        guest.Send(Shop(true, true, false));
                        Assert.True(Play(h, guest, () => planet.orbit == orbit - 5, 1));
                        // The host holds Start as its ready while the guest sends ready, until the
                        // next round begins; then Start is released.
                        VirtualPad.Button(VirtualPad.Start, true);
                        Assert.True(Play(h, guest, () => State == States.ActionPart, 1, Shop(true, false, true)));
                        VirtualPad.Button(VirtualPad.Start, false);
                        Assert.Equal(2, h.Game.round);

                        // The last round ends: the summary, the opponent ahead; NO to the rematch.
                        h.Frames(2);
                        // With round set to 5, the next round end is the last one.
                        GameHarness.SetField(action, "round", 5);
                        GameHarness.SetField(action, "time", TimeSpan.Zero);
                        h.Frames(2);
                        GameHarness.SetField(action, "elapsedEndRound", 6.9f);
                        // On failure, the message gives the state and round reached.
                        Assert.True(Play(h, guest, () => State == States.Summary, 15, Round(at, false, Vector2.Zero, true)), State + " round " + h.Game.round);
                        // After the wait, A answers the summary.
                        h.Seconds(2.1);
                        h.Press(VirtualPad.A);
                        Assert.True(Play(h, guest, () => guest.Last(GameStart.packetType.Summary) != null, 1));
                        BinaryReader answer = guest.Last(GameStart.packetType.Summary);
                        // First bool true, the ready; second false, NO to the rematch.
                        Assert.True(answer.ReadBoolean());
                        Assert.False(answer.ReadBoolean());
                        // The guest, ready too, ends the game at once as its Summary does: its
                        // last packet and its leaving reach the host in the same Update.
                        guest.Send(w =>
                        {
                            w.Write((int)GameStart.packetType.Summary);
                            w.Write(true);
                            w.Write(false);
                        });
                        // Disposed straight after the send, so the last packet and the leaving
                        // reach the host together.
                        guest.Session.Dispose();
                        // Gives the packet and the leaving time to arrive before the host's
                        // frames.
                        Thread.Sleep(50);
                        h.Frames(2);
                        Assert.Equal(States.OnlineMenu, State);
                        Assert.Null(h.Game.netGame.session);
                        // One match played and lost, counted and written to online.sav in the
                        // container.
                        Assert.Equal(1, h.Game.matches);
                        Assert.Equal(1, h.Game.lose);
                        string saved = File.ReadAllText(Path.Combine(h.Container, "online.sav"));
                        Assert.Contains("<matches>1</matches>", saved);
                    }
                }
            }
            finally
            {
                // Restores trial mode and drops a session a failed assertion left open.
                Guide.SimulateTrialMode = true;
                h?.Game.netGame?.session?.Dispose();
            }
        }
    }
}
