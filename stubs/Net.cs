// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Net (the LIVE session service) over loopback,
// which MonoGame lacks. Only the members the game calls, with XNA's signatures. Two copies of the
// game on this machine find and play each other over TCP: the host listens on the setting
// VELVOTIX_NET_ADDRESS (default 127.0.0.1) and VELVOTIX_NET_PORT (default 38777); Find and Join
// connect there. Every packet reaches every gamer in the session, the sender included, reliably
// and in order whatever the SendDataOptions. One receive thread per connection queues what
// arrives; only NetworkSession.Update hands it out (packets, GamerJoined, GamerLeft,
// SessionEnded), on the caller's thread. There are no invites, so InviteAccepted is never raised;
// nor are GameStarted/GameEnded (the game never calls StartGame/EndGame).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType { Local, SystemLink, PlayerMatch, Ranked }

    /// <summary>Accepted as in XNA; the stand-in always delivers reliably and in order.</summary>
    public enum SendDataOptions { None = 0, Reliable = 1, InOrder = 2, ReliableInOrder = 3, Chat = 4 }

    public enum NetworkSessionEndReason { ClientSignedOut, HostEndedSession, RemovedByHost, Disconnected }

    public class NetworkException(string message, Exception inner = null) : Exception(message, inner) { }

    public class NetworkSessionJoinException(string message, Exception inner = null) : NetworkException(message, inner) { }

    public class GamerJoinedEventArgs(NetworkGamer gamer) : EventArgs { public NetworkGamer Gamer { get; } = gamer; }

    public class GamerLeftEventArgs(NetworkGamer gamer) : EventArgs { public NetworkGamer Gamer { get; } = gamer; }

    public class NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason) : EventArgs
    {
        public NetworkSessionEndReason EndReason { get; } = endReason;
    }

    public class GameStartedEventArgs : EventArgs { }

    public class GameEndedEventArgs : EventArgs { }

    /// <summary>Eight optional integers describing a session; Find matches its non-null ones exactly.</summary>
    public class NetworkSessionProperties
    {
        private readonly int?[] values = new int?[8];
        public int Count => values.Length;
        public int? this[int index] { get => values[index]; set => values[index] = value; }
    }

    /// <summary>A snapshot: the session swaps in a new collection when gamers join or leave.</summary>
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : NetworkGamer
    {
        internal GamerCollection(IEnumerable<T> gamers) : base(gamers.ToList()) { }
    }

    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession session;
        internal Link link;          // on the host: the connection a remote gamer came over
        private bool ready;

        internal NetworkGamer(NetworkSession session, byte id, string gamertag, bool isHost)
        {
            this.session = session; Id = id; Gamertag = gamertag; IsHost = isHost;
        }

        public byte Id { get; }
        public bool IsHost { get; }
        public virtual bool IsLocal => false;

        /// <summary>Settable on a local gamer only; the other copy sees it after its next Update.</summary>
        public bool IsReady
        {
            get => ready;
            set
            {
                if (!IsLocal) throw new InvalidOperationException("Only a local gamer's IsReady can be set.");
                if (ready != value) { ready = value; session.SendReady(this); }
            }
        }

        internal void SetReady(bool value) => ready = value;
    }

    public sealed class LocalNetworkGamer : NetworkGamer
    {
        internal readonly Queue<KeyValuePair<NetworkGamer, byte[]>> packets = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, SignedInGamer profile, bool isHost)
            : base(session, id, profile.Gamertag, isHost) { SignedInGamer = profile; }

        public SignedInGamer SignedInGamer { get; }
        public override bool IsLocal => true;
        public bool IsDataAvailable => packets.Count > 0;

        /// <summary>Sends the writer's bytes to every gamer, this one included (all receive them at
        /// their next Update), and empties the writer as XNA does.</summary>
        public void SendData(PacketWriter data, SendDataOptions options) => session.Send(this, data.TakeBytes());

        /// <summary>Replaces the reader's contents with the next packet (position 0); returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            var p = packets.Count > 0 ? packets.Dequeue() : new KeyValuePair<NetworkGamer, byte[]>(null, new byte[0]);
            data.Fill(p.Value);
            sender = p.Key;
            return p.Value.Length;
        }
    }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : this(0) { }
        public PacketWriter(int capacity) : base(new MemoryStream(capacity)) { }

        public int Length { get { Flush(); return (int)BaseStream.Length; } }
        public int Position { get { Flush(); return (int)BaseStream.Position; } set { Flush(); BaseStream.Position = value; } }
        public void Write(Vector2 value) { Write(value.X); Write(value.Y); }

        internal byte[] TakeBytes()
        {
            Flush();
            byte[] bytes = ((MemoryStream)BaseStream).ToArray();
            BaseStream.SetLength(0);
            return bytes;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : this(0) { }
        public PacketReader(int capacity) : base(new MemoryStream(capacity)) { }

        public int Length => (int)BaseStream.Length;
        public int Position { get => (int)BaseStream.Position; set => BaseStream.Position = value; }
        public Vector2 ReadVector2() { float x = ReadSingle(); return new Vector2(x, ReadSingle()); }

        internal void Fill(byte[] bytes)
        {
            BaseStream.SetLength(0);
            BaseStream.Write(bytes, 0, bytes.Length);
            BaseStream.Position = 0;
        }
    }

    /// <summary>Round trip to the host, from real probes (see AvailableNetworkSession.Probe).</summary>
    public class QualityOfService
    {
        private volatile bool available;
        public bool IsAvailable => available;
        public TimeSpan AverageRoundtripTime { get; private set; }
        public TimeSpan MinimumRoundtripTime { get; private set; }

        internal void Set(TimeSpan average, TimeSpan minimum) { AverageRoundtripTime = average; MinimumRoundtripTime = minimum; available = true; }
    }

    public sealed class AvailableNetworkSession
    {
        private readonly Link probeLink;
        internal readonly IPEndPoint endPoint;

        internal AvailableNetworkSession(Link link, IPEndPoint endPoint)
        {
            probeLink = link;
            this.endPoint = endPoint;
            new Thread(Probe) { IsBackground = true, Name = "Net QoS probe" }.Start();
        }

        public QualityOfService QualityOfService { get; } = new QualityOfService();

        // QoS: four pings sent one after another on a background thread (so the QoS becomes
        // available by itself while the caller busy-waits, as Networking.FindSession does). The host
        // answers a ping from its NetworkSession.Update, i.e. on its own session pump, which the game
        // runs once per frame. So the time measured is the real round trip a packet of this session
        // sees: socket time (microseconds on loopback) plus the wait for the host's next pump. After
        // the first ping, each one reaches the host just after a pump and waits about a frame (~16 ms
        // at 60 Hz, as Update answers only what arrived before it was called), which meets the game's
        // ">= 3 ms" wait honestly (a host pumping far faster than its frame rate would not). A probe
        // not answered within 3 s ends probing; with none answered the QoS reports the time waited (a
        // lower bound), so the caller does not hang and the Join that follows fails instead.
        private void Probe()
        {
            List<TimeSpan> times = new List<TimeSpan>();
            Stopwatch watch = new Stopwatch();
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    watch.Restart();
                    probeLink.Send(Link.Ping, w => w.Write(i));
                    if (probeLink.Read(out BinaryReader r) != Link.Pong || r.ReadInt32() != i) break;
                    times.Add(watch.Elapsed);
                }
            }
            catch (Exception) { }
            probeLink.Close();
            if (times.Count == 0) QualityOfService.Set(watch.Elapsed, watch.Elapsed);
            else QualityOfService.Set(TimeSpan.FromTicks((long)times.Average(t => t.Ticks)), times.Min());
        }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> list) : base(list) { }
        public void Dispose() { }
    }

    /// <summary>One TCP connection. A frame is an Int32 length, a kind byte and the payload.</summary>
    internal sealed class Link
    {
        internal const byte Closed = 0, Query = 1, Info = 2, Ping = 3, Pong = 4, Hello = 5, Welcome = 6,
            Refused = 7, Data = 8, Joined = 9, Left = 10, Ready = 11;

        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        private readonly BinaryReader reader;
        private readonly object writeLock = new object();

        internal Link(TcpClient tcp)
        {
            this.tcp = tcp;
            tcp.NoDelay = true;
            reader = new BinaryReader(stream = tcp.GetStream());
        }

        /// <summary>Null when nothing listens there (refused at once on loopback) or after 1 s.</summary>
        internal static Link Connect(IPEndPoint endPoint)
        {
            TcpClient tcp = new TcpClient(endPoint.AddressFamily);
            try { if (tcp.ConnectAsync(endPoint.Address, endPoint.Port).Wait(1000)) return new Link(tcp); }
            catch (Exception) { }
            tcp.Dispose();
            return null;
        }

        /// <summary>Receive timeout in ms, 0 for none.</summary>
        internal int Timeout { set => tcp.ReceiveTimeout = value; }

        /// <summary>Never throws: a broken connection shows up as Closed on its receiving thread.</summary>
        internal void Send(byte kind, Action<BinaryWriter> body)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(kind);
            body?.Invoke(w);
            byte[] frame = ms.ToArray();
            BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            try { lock (writeLock) stream.Write(frame, 0, frame.Length); }
            catch (Exception) { }
        }

        /// <summary>Blocks for the next frame; throws when the connection closes or times out.</summary>
        internal byte Read(out BinaryReader body)
        {
            int length = reader.ReadInt32();
            byte[] bytes = reader.ReadBytes(Math.Max(length, 0));
            if (length < 1 || bytes.Length < length) throw new EndOfStreamException();
            body = new BinaryReader(new MemoryStream(bytes, 1, length - 1));
            return bytes[0];
        }

        internal void Close() => tcp.Dispose();
    }

    public sealed class NetworkSession : IDisposable
    {
        /// <summary>Something that arrived (or was sent locally), handed out by Update.</summary>
        private sealed class Message { public Link Link; public byte Kind; public BinaryReader Body; public NetworkGamer[] Gamers; }

        private readonly ConcurrentQueue<Message> inbox = new ConcurrentQueue<Message>();
        private readonly object gate = new object();
        private readonly List<NetworkGamer> roster = new List<NetworkGamer>(); // host: gamers admitted
        private readonly List<Link> links = new List<Link>();                  // host: all connections
        private readonly List<Link> members = new List<Link>();                // connections with gamers
        private readonly TcpListener listener;
        private readonly NetworkSessionType type;                              // host: what Find is told
        private readonly int maxGamers;
        private readonly NetworkSessionProperties properties;
        private int nextId;
        private volatile bool disposed;

#pragma warning disable 67 // never raised, see the top comment
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GameEndedEventArgs> GameEnded;
#pragma warning restore 67
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        public bool IsHost { get; private set; }
        public bool IsDisposed => disposed;
        public bool AllowHostMigration { get; set; }   // kept; the stand-in never migrates the host
        public bool AllowJoinInProgress { get; set; }  // kept; the stand-in has no game-in-progress state
        public GamerCollection<NetworkGamer> AllGamers { get; private set; } = new GamerCollection<NetworkGamer>([]);
        public GamerCollection<LocalNetworkGamer> LocalGamers { get; private set; } = new GamerCollection<LocalNetworkGamer>([]);

        /// <summary>A guest's session; the host's opens the listener.</summary>
        private NetworkSession() { }

        private NetworkSession(NetworkSessionType type, int maxGamers, NetworkSessionProperties properties)
        {
            this.type = type;
            this.maxGamers = maxGamers;
            this.properties = properties ?? new NetworkSessionProperties();
            IsHost = true;
            listener = new TcpListener(EndPoint());
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try { listener.Start(); }
            catch (SocketException e) { throw new NetworkException("Cannot host on " + EndPoint() + " (is a session hosted there already?)", e); }
            new Thread(AcceptLoop) { IsBackground = true, Name = "Net accept" }.Start();
        }

        /// <summary>The settings VELVOTIX_NET_ADDRESS (default 127.0.0.1) and VELVOTIX_NET_PORT (38777).</summary>
        private static IPEndPoint EndPoint()
        {
            string address = Environment.GetEnvironmentVariable("VELVOTIX_NET_ADDRESS");
            if (!Int32.TryParse(Environment.GetEnvironmentVariable("VELVOTIX_NET_PORT"), out int port)) port = 38777;
            return new IPEndPoint(IPAddress.Parse(String.IsNullOrEmpty(address) ? "127.0.0.1" : address), port);
        }

        /// <summary>As in XNA, the local gamers are the signed-in profiles in pad order. With none (no
        /// pad connected, e.g. in a test) pad One's default profile stands in.</summary>
        private static List<SignedInGamer> Profiles(int maxLocalGamers)
        {
            List<SignedInGamer> profiles = new List<SignedInGamer>();
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four && profiles.Count < maxLocalGamers; i++)
            {
                SignedInGamer g = null;
                try { g = Gamer.SignedInGamers[i]; } catch (Exception) { }
                if (g != null) profiles.Add(g);
            }
            if (profiles.Count == 0) profiles.Add(new SignedInGamer(PlayerIndex.One));
            return profiles;
        }

        /// <summary>Private slots are not kept apart: without invites they are open to Find like the rest.</summary>
        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers,
            int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            NetworkSession s = new NetworkSession(sessionType, maxGamers, sessionProperties);
            foreach (SignedInGamer profile in Profiles(maxLocalGamers)) s.AddLocalGamer(profile);
            return s;
        }

        /// <summary>Asks the host at the configured address for its session. It is returned when the
        /// type matches, each non-null search property equals the session's, and the local gamers fit
        /// in its open slots. Empty, at once, when no host listens.</summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, int maxLocalGamers, NetworkSessionProperties searchProperties)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            IPEndPoint endPoint = EndPoint();
            Link link = Link.Connect(endPoint);
            if (link == null) return new AvailableNetworkSessionCollection(found);
            try
            {
                link.Timeout = 3000;
                link.Send(Link.Query, null);
                if (link.Read(out BinaryReader r) == Link.Info)
                {
                    bool match = (NetworkSessionType)r.ReadByte() == sessionType;
                    for (int i = 0; i < 8; i++)
                    {
                        bool has = r.ReadBoolean();
                        int value = r.ReadInt32();
                        if (searchProperties != null && searchProperties[i] != null) match &= has && searchProperties[i] == value;
                    }
                    match &= r.ReadByte() - r.ReadByte() >= maxLocalGamers;   // maximum - present: open slots
                    if (match)
                    {
                        found.Add(new AvailableNetworkSession(link, endPoint));
                        link = null;   // now the probe connection
                    }
                }
            }
            catch (Exception) { }
            link?.Close();
            return new AvailableNetworkSessionCollection(found);
        }

        /// <summary>Joins with the signed-in profile; the host admits at once, without waiting for its
        /// Update. Both copies then list the two gamers, host first.</summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            List<SignedInGamer> profiles = Profiles(1);
            Link link = Link.Connect(availableSession.endPoint) ?? throw new NetworkSessionJoinException("The session is no longer available.");
            try
            {
                link.Timeout = 5000;
                link.Send(Link.Hello, w => { w.Write((byte)profiles.Count); profiles.ForEach(p => w.Write(p.Gamertag)); });
                if (link.Read(out BinaryReader r) != Link.Welcome) throw new NetworkSessionJoinException("The session is full.");
                NetworkSession s = new NetworkSession();
                List<byte> mine = new List<byte>();
                for (int n = r.ReadByte(); n > 0; n--) mine.Add(r.ReadByte());
                List<NetworkGamer> all = new List<NetworkGamer>();
                for (int n = r.ReadByte(); n > 0; n--)
                {
                    byte id = r.ReadByte();
                    string tag = r.ReadString();
                    bool host = r.ReadBoolean();
                    int k = mine.IndexOf(id);
                    NetworkGamer g = k >= 0 ? new LocalNetworkGamer(s, id, profiles[k], host) : new NetworkGamer(s, id, tag, host);
                    g.SetReady(r.ReadBoolean());
                    all.Add(g);
                }
                s.AllGamers = new GamerCollection<NetworkGamer>(all);
                s.LocalGamers = new GamerCollection<LocalNetworkGamer>(all.OfType<LocalNetworkGamer>());
                s.members.Add(link);
                link.Timeout = 0;
                new Thread(() => s.ReceiveLoop(link)) { IsBackground = true, Name = "Net receive" }.Start();
                s.inbox.Enqueue(new Message { Kind = Link.Joined, Gamers = all.ToArray() });
                return s;
            }
            catch (Exception e)
            {
                link.Close();
                throw e as NetworkSessionJoinException ?? new NetworkSessionJoinException("Joining failed.", e);
            }
        }

        /// <summary>On the host only (a guest's gamers are fixed at Join).</summary>
        public void AddLocalGamer(SignedInGamer gamer)
        {
            if (!IsHost) throw new NotSupportedException("The stand-in adds local gamers on the host only.");
            LocalNetworkGamer g;
            lock (gate)
            {
                if (roster.Count >= maxGamers) throw new InvalidOperationException("The session is full.");
                roster.Add(g = new LocalNetworkGamer(this, (byte)nextId++, gamer, true));
            }
            LocalGamers = new GamerCollection<LocalNetworkGamer>(LocalGamers.Append(g));
            AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Append(g));
            inbox.Enqueue(new Message { Kind = Link.Joined, Gamers = [g] });
        }

        private static void WriteGamer(BinaryWriter w, NetworkGamer g)
        {
            w.Write(g.Id); w.Write(g.Gamertag); w.Write(g.IsHost); w.Write(g.IsReady);
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Link link;
                try { link = new Link(listener.AcceptTcpClient()); }
                catch (Exception) { return; }   // listener stopped by Dispose
                lock (gate)
                {
                    if (disposed) { link.Close(); return; }
                    links.Add(link);
                }
                new Thread(() => ReceiveLoop(link)) { IsBackground = true, Name = "Net receive" }.Start();
            }
        }

        /// <summary>Queues each frame for Update, except that the host answers discovery queries and
        /// join requests here at once, so Find and Join do not wait for the host's frame.</summary>
        private void ReceiveLoop(Link link)
        {
            try
            {
                while (!disposed)
                {
                    byte kind = link.Read(out BinaryReader r);
                    if (IsHost && kind == Link.Query)
                    {
                        lock (gate)
                        {
                            link.Send(Link.Info, w =>
                            {
                                w.Write((byte)type);
                                for (int i = 0; i < properties.Count; i++) { w.Write(properties[i].HasValue); w.Write(properties[i] ?? 0); }
                                w.Write((byte)maxGamers);
                                w.Write((byte)roster.Count);
                            });
                        }
                    }
                    else if (IsHost && kind == Link.Hello) Admit(link, r);
                    else inbox.Enqueue(new Message { Link = link, Kind = kind, Body = r });
                }
            }
            catch (Exception) { }
            link.Close();
            inbox.Enqueue(new Message { Link = link, Kind = Link.Closed });
        }

        /// <summary>Host: admits the gamers of a join request if they fit, and welcomes them with the
        /// full list; the host's own copy lists them (and raises GamerJoined) at its next Update.</summary>
        private void Admit(Link link, BinaryReader r)
        {
            List<NetworkGamer> added = new List<NetworkGamer>();
            lock (gate)
            {
                int n = r.ReadByte();
                if (disposed || roster.Count + n > maxGamers) { link.Send(Link.Refused, null); return; }
                for (int i = 0; i < n; i++) added.Add(new NetworkGamer(this, (byte)nextId++, r.ReadString(), false) { link = link });
                roster.AddRange(added);
                link.Send(Link.Welcome, w =>
                {
                    w.Write((byte)added.Count);
                    added.ForEach(g => w.Write(g.Id));
                    w.Write((byte)roster.Count);
                    roster.ForEach(g => WriteGamer(w, g));
                });
            }
            inbox.Enqueue(new Message { Link = link, Kind = Link.Joined, Gamers = added.ToArray() });
        }

        private void Broadcast(Link except, byte kind, Action<BinaryWriter> body)
        {
            foreach (Link l in members.ToArray()) if (l != except) l.Send(kind, body);
        }

        internal void Send(LocalNetworkGamer sender, byte[] bytes)
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            Broadcast(null, Link.Data, w => { w.Write(sender.Id); w.Write(bytes); });
            inbox.Enqueue(new Message { Kind = Link.Data, Body = new BinaryReader(new MemoryStream([sender.Id, .. bytes])) });
        }

        internal void SendReady(NetworkGamer gamer)
        {
            if (!disposed) Broadcast(null, Link.Ready, w => { w.Write(gamer.Id); w.Write(gamer.IsReady); });
        }

        private NetworkGamer ById(byte id) => AllGamers.FirstOrDefault(g => g.Id == id);

        /// <summary>Hands out what arrived before this call, in arrival order: packets into the local
        /// gamers' queues, GamerJoined, GamerLeft and SessionEnded (and answers QoS pings). What
        /// arrives meanwhile waits for the next call. A handler may dispose the session; the rest is
        /// then dropped.</summary>
        public void Update()
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            for (int n = inbox.Count; n > 0 && !disposed && inbox.TryDequeue(out Message m); n--) Handle(m);
        }

        private void Handle(Message m)
        {
            BinaryReader r = m.Body;
            switch (m.Kind)
            {
                case Link.Data:
                    NetworkGamer sender = ById(r.ReadByte());
                    byte[] bytes = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
                    if (sender == null) return;
                    foreach (LocalNetworkGamer g in LocalGamers) g.packets.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, bytes));
                    if (IsHost && m.Link != null) Broadcast(m.Link, Link.Data, w => { w.Write(sender.Id); w.Write(bytes); });
                    break;
                case Link.Ping:
                    int seq = r.ReadInt32();
                    m.Link.Send(Link.Pong, w => w.Write(seq));
                    break;
                case Link.Ready:
                    NetworkGamer who = ById(r.ReadByte());
                    bool ready = r.ReadBoolean();
                    if (who == null || who.IsLocal) return;
                    who.SetReady(ready);
                    if (IsHost) Broadcast(m.Link, Link.Ready, w => { w.Write(who.Id); w.Write(ready); });
                    break;
                case Link.Joined:
                    NetworkGamer[] gamers = m.Gamers;
                    if (gamers == null)   // a guest told of another guest
                    {
                        NetworkGamer g = new NetworkGamer(this, r.ReadByte(), r.ReadString(), r.ReadBoolean());
                        g.SetReady(r.ReadBoolean());
                        gamers = [g];
                    }
                    if (IsHost && m.Link != null && !members.Contains(m.Link)) members.Add(m.Link);
                    foreach (NetworkGamer g in gamers) if (IsHost) Broadcast(m.Link, Link.Joined, w => WriteGamer(w, g));
                    AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Union(gamers));
                    foreach (NetworkGamer g in gamers) Raise(GamerJoined, new GamerJoinedEventArgs(g));
                    break;
                case Link.Left:
                    byte id = r.ReadByte();
                    Remove(AllGamers.Where(g => g.Id == id).ToList());
                    break;
                case Link.Closed:
                    members.Remove(m.Link);
                    List<NetworkGamer> gone = AllGamers.Where(g => IsHost ? g.link == m.Link : !g.IsLocal).ToList();
                    if (IsHost)
                    {
                        lock (gate) { roster.RemoveAll(gone.Contains); links.Remove(m.Link); }
                        gone.ForEach(g => Broadcast(null, Link.Left, w => w.Write(g.Id)));
                    }
                    Remove(gone);
                    if (!IsHost) Raise(SessionEnded, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession));
                    break;
            }
        }

        private void Remove(List<NetworkGamer> gone)
        {
            AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Except(gone));
            foreach (NetworkGamer g in gone) Raise(GamerLeft, new GamerLeftEventArgs(g));
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null && !disposed) handler(this, args);
        }

        /// <summary>Closes the connections; the other copy sees GamerLeft (and SessionEnded, if this
        /// was the host) at its next Update. Safe to call from inside this session's event handlers.</summary>
        public void Dispose()
        {
            lock (gate)
            {
                if (disposed) return;
                disposed = true;
                links.ForEach(l => l.Close());
            }
            listener?.Stop();
            members.ForEach(l => l.Close());
        }
    }
}
