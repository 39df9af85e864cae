// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Net (the LIVE session service), which MonoGame
// lacks. Only the members the game calls, with XNA's signatures. Sessions run over TCP on this
// machine (loopback), so two copies of the game can find and play each other: the host listens on
// the setting VELVOTIX_NET_ADDRESS (default 127.0.0.1) and VELVOTIX_NET_PORT (default 38777), and
// Find and Join connect there. Every packet is delivered reliably and in order whatever the
// SendDataOptions, to every gamer in the session including the sender. Received packets and
// joins/leaves are queued by one receive thread per connection and handed out only inside
// NetworkSession.Update, on the caller's thread. There are no invites: InviteAccepted is never
// raised, and GameStarted/GameEnded are never raised (the game does not call StartGame/EndGame).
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

    /// <summary>Accepted for XNA's sake; the stand-in always sends reliably and in order.</summary>
    public enum SendDataOptions { None = 0, Reliable = 1, InOrder = 2, ReliableInOrder = 3, Chat = 4 }

    public enum NetworkSessionEndReason { ClientSignedOut, HostEndedSession, RemovedByHost, Disconnected }

    public class NetworkException : Exception
    {
        public NetworkException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class NetworkSessionJoinException : NetworkException
    {
        public NetworkSessionJoinException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        public NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason) { EndReason = endReason; }
        public NetworkSessionEndReason EndReason { get; private set; }
    }

    public class GameStartedEventArgs : EventArgs { }

    public class GameEndedEventArgs : EventArgs { }

    /// <summary>Eight optional integers describing a session; Find matches the non-null ones exactly.</summary>
    public class NetworkSessionProperties
    {
        private readonly int?[] values = new int?[8];
        public int Count { get { return values.Length; } }
        public int? this[int index] { get { return values[index]; } set { values[index] = value; } }
    }

    public class GamerCollection<T> : ReadOnlyCollection<T> where T : NetworkGamer
    {
        internal GamerCollection(IList<T> list) : base(list) { }
    }

    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession session;
        internal Link link;                                   // host side: the connection it came over
        private bool ready;

        internal NetworkGamer(NetworkSession session, byte id, string gamertag, bool isHost)
        {
            this.session = session;
            Id = id;
            Gamertag = gamertag;
            IsHost = isHost;
        }

        public byte Id { get; private set; }
        public bool IsHost { get; private set; }
        public virtual bool IsLocal { get { return false; } }
        public NetworkSession Session { get { return session; } }
        public bool HasLeftSession { get; internal set; }

        /// <summary>Set only on a local gamer; the other machine sees the change after its next Update.</summary>
        public bool IsReady
        {
            get { return ready; }
            set
            {
                if (!IsLocal)
                {
                    throw new InvalidOperationException("Only a local gamer's IsReady can be set.");
                }
                if (ready != value)
                {
                    ready = value;
                    session.SendReady(this);
                }
            }
        }

        internal void SetReady(bool value) { ready = value; }
    }

    public sealed class LocalNetworkGamer : NetworkGamer
    {
        internal readonly Queue<KeyValuePair<NetworkGamer, byte[]>> packets =
            new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, SignedInGamer profile, bool isHost)
            : base(session, id, profile.Gamertag, isHost)
        {
            SignedInGamer = profile;
        }

        public SignedInGamer SignedInGamer { get; private set; }
        public override bool IsLocal { get { return true; } }
        public bool IsDataAvailable { get { return packets.Count > 0; } }

        /// <summary>Sends the writer's bytes to every gamer in the session, this one included (they
        /// arrive on the next Update), and empties the writer as XNA does.</summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            session.Send(this, data.TakeBytes());
        }

        /// <summary>Replaces the reader's contents with the next packet; returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (packets.Count == 0)
            {
                data.Fill(new byte[0]);
                sender = null;
                return 0;
            }
            KeyValuePair<NetworkGamer, byte[]> p = packets.Dequeue();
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

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        internal byte[] TakeBytes()
        {
            Flush();
            MemoryStream ms = (MemoryStream)BaseStream;
            byte[] bytes = ms.ToArray();
            ms.SetLength(0);
            return bytes;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : this(0) { }
        public PacketReader(int capacity) : base(new MemoryStream(capacity)) { }

        public int Length { get { return (int)BaseStream.Length; } }
        public int Position { get { return (int)BaseStream.Position; } set { BaseStream.Position = value; } }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            return new Vector2(x, ReadSingle());
        }

        internal void Fill(byte[] bytes)
        {
            MemoryStream ms = (MemoryStream)BaseStream;
            ms.SetLength(0);
            ms.Write(bytes, 0, bytes.Length);
            ms.Position = 0;
        }
    }

    /// <summary>Round trip to the host, measured by real probes (see AvailableNetworkSession.Probe).</summary>
    public class QualityOfService
    {
        private volatile bool available;
        public bool IsAvailable { get { return available; } }
        public TimeSpan AverageRoundtripTime { get; private set; }
        public TimeSpan MinimumRoundtripTime { get; private set; }

        internal void Set(TimeSpan average, TimeSpan minimum)
        {
            AverageRoundtripTime = average;
            MinimumRoundtripTime = minimum;
            available = true;
        }
    }

    public sealed class AvailableNetworkSession
    {
        private const int Probes = 4;
        private readonly Link probeLink;
        internal readonly IPEndPoint endPoint;

        internal AvailableNetworkSession(Link link, IPEndPoint endPoint, NetworkSessionProperties properties,
            string hostGamertag, int gamers, int openPublic, int openPrivate)
        {
            probeLink = link;
            this.endPoint = endPoint;
            SessionProperties = properties;
            HostGamertag = hostGamertag;
            CurrentGamerCount = gamers;
            OpenPublicGamerSlots = openPublic;
            OpenPrivateGamerSlots = openPrivate;
            QualityOfService = new QualityOfService();
            new Thread(Probe) { IsBackground = true, Name = "Net QoS probe" }.Start();
        }

        public NetworkSessionProperties SessionProperties { get; private set; }
        public string HostGamertag { get; private set; }
        public int CurrentGamerCount { get; private set; }
        public int OpenPublicGamerSlots { get; private set; }
        public int OpenPrivateGamerSlots { get; private set; }
        public QualityOfService QualityOfService { get; private set; }

        // QoS design: each probe is a ping the host answers from its NetworkSession.Update, i.e. on
        // its own session pump, which the game runs once per frame. The measured time is therefore
        // the real round trip a packet of this session sees (socket time, which on loopback is a few
        // microseconds, plus the wait for the host's next pump), not only the socket time. Probes run
        // back to back on a background thread, so the QoS becomes available on its own while the
        // caller busy-waits: after the first, each ping reaches the host just after a pump and waits
        // about one frame (~16 ms at 60 Hz), which satisfies the game's ">= 3 ms" wait. If the host
        // stops answering (3 s per probe), the QoS still becomes available, from the probes answered;
        // with none answered it reports the time waited (a lower bound), so the caller never hangs
        // and the following Join fails with NetworkSessionJoinException instead.
        private void Probe()
        {
            List<TimeSpan> times = new List<TimeSpan>();
            Stopwatch watch = new Stopwatch();
            try
            {
                for (int i = 0; i < Probes; i++)
                {
                    watch.Restart();
                    probeLink.Send(Link.Ping, w => w.Write(i));
                    BinaryReader r;
                    if (probeLink.Read(out r) != Link.Pong || r.ReadInt32() != i)
                    {
                        break;
                    }
                    times.Add(watch.Elapsed);
                }
            }
            catch (Exception) { }
            probeLink.Close();
            if (times.Count == 0)
            {
                QualityOfService.Set(watch.Elapsed, watch.Elapsed);
            }
            else
            {
                QualityOfService.Set(TimeSpan.FromTicks((long)times.Average(t => t.Ticks)), times.Min());
            }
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
            stream = tcp.GetStream();
            reader = new BinaryReader(stream);
        }

        /// <summary>Connects to the address and port of the settings, or null when nothing listens.</summary>
        internal static Link Connect(IPEndPoint endPoint)
        {
            TcpClient tcp = new TcpClient(endPoint.AddressFamily);
            try
            {
                if (tcp.ConnectAsync(endPoint.Address, endPoint.Port).Wait(1000))
                {
                    return new Link(tcp);
                }
            }
            catch (Exception) { }
            tcp.Dispose();
            return null;
        }

        internal int Timeout { set { tcp.ReceiveTimeout = value; } }

        /// <summary>Never throws: a broken connection shows up as Closed on the receiving thread.</summary>
        internal void Send(byte kind, Action<BinaryWriter> body)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(kind);
            if (body != null)
            {
                body(w);
            }
            w.Flush();
            byte[] frame = ms.ToArray();
            BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            try
            {
                lock (writeLock)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception) { }
        }

        /// <summary>Blocks for the next frame; throws when the connection is closed or times out.</summary>
        internal byte Read(out BinaryReader body)
        {
            int length = reader.ReadInt32();
            byte[] bytes = reader.ReadBytes(length);
            if (length < 1 || bytes.Length < length)
            {
                throw new EndOfStreamException();
            }
            body = new BinaryReader(new MemoryStream(bytes, 1, length - 1));
            return bytes[0];
        }

        internal void Close()
        {
            tcp.Dispose();
        }
    }

    public sealed class NetworkSession : IDisposable
    {
        /// <summary>A frame received by a connection's thread (or queued locally), handled in Update.</summary>
        private sealed class Message
        {
            public Link Link;
            public byte Kind;
            public BinaryReader Body;
            public NetworkGamer[] Gamers;
        }

        private readonly ConcurrentQueue<Message> inbox = new ConcurrentQueue<Message>();
        private readonly object gate = new object();
        private readonly List<NetworkGamer> roster = new List<NetworkGamer>();  // host: accepted gamers
        private readonly List<Link> links = new List<Link>();                   // host: every connection
        private readonly List<Link> members = new List<Link>();                 // connections with gamers
        private readonly TcpListener listener;
        private readonly NetworkSessionType type;
        private int nextId;
        private bool ended;
        private volatile bool disposed;

#pragma warning disable 67 // never raised: the stand-in has no invites and no StartGame/EndGame
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GameEndedEventArgs> GameEnded;
#pragma warning restore 67

        public bool IsHost { get; private set; }
        public bool IsDisposed { get { return disposed; } }
        public bool AllowHostMigration { get; set; }
        public bool AllowJoinInProgress { get; set; }
        public int MaxGamers { get; private set; }
        public int PrivateGamerSlots { get; private set; }
        public NetworkSessionProperties SessionProperties { get; private set; }
        public GamerCollection<NetworkGamer> AllGamers { get; private set; }
        public GamerCollection<LocalNetworkGamer> LocalGamers { get; private set; }
        public NetworkGamer Host { get { return AllGamers.FirstOrDefault(g => g.IsHost); } }

        private NetworkSession(NetworkSessionType type, int maxGamers, int privateSlots,
            NetworkSessionProperties properties, bool isHost)
        {
            this.type = type;
            MaxGamers = maxGamers;
            PrivateGamerSlots = privateSlots;
            SessionProperties = properties ?? new NetworkSessionProperties();
            IsHost = isHost;
            AllGamers = new GamerCollection<NetworkGamer>(new NetworkGamer[0]);
            LocalGamers = new GamerCollection<LocalNetworkGamer>(new LocalNetworkGamer[0]);
            if (isHost)
            {
                listener = new TcpListener(EndPoint());
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                try
                {
                    listener.Start();
                }
                catch (SocketException e)
                {
                    throw new NetworkException("Cannot host on " + EndPoint() + " (is a session already hosted there?).", e);
                }
                new Thread(AcceptLoop) { IsBackground = true, Name = "Net accept" }.Start();
            }
        }

        /// <summary>The settings VELVOTIX_NET_ADDRESS and VELVOTIX_NET_PORT.</summary>
        private static IPEndPoint EndPoint()
        {
            string address = Environment.GetEnvironmentVariable("VELVOTIX_NET_ADDRESS");
            string port = Environment.GetEnvironmentVariable("VELVOTIX_NET_PORT");
            int p;
            return new IPEndPoint(IPAddress.Parse(String.IsNullOrEmpty(address) ? "127.0.0.1" : address),
                Int32.TryParse(port, out p) ? p : 38777);
        }

        /// <summary>As XNA's: the signed-in profiles, in pad order. Without any (no pad connected) the
        /// default profile of pad One stands in, so a session can still be made.</summary>
        private static List<SignedInGamer> Profiles(int maxLocalGamers)
        {
            List<SignedInGamer> profiles = new List<SignedInGamer>();
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four && profiles.Count < maxLocalGamers; i++)
            {
                SignedInGamer g = null;
                try { g = Gamer.SignedInGamers[i]; } catch (Exception) { }
                if (g != null)
                {
                    profiles.Add(g);
                }
            }
            if (profiles.Count == 0)
            {
                profiles.Add(new SignedInGamer(PlayerIndex.One));
            }
            return profiles;
        }

        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers,
            int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            NetworkSession s = new NetworkSession(sessionType, maxGamers, privateGamerSlots, sessionProperties, true);
            foreach (SignedInGamer profile in Profiles(maxLocalGamers))
            {
                s.AddLocalGamer(profile);
            }
            return s;
        }

        /// <summary>Asks the host at the settings' address for its session; returns it when the type
        /// matches, every non-null search property equals the session's, and the gamers fit in its
        /// open slots (private ones included, as the stand-in has no invites). Empty when no host.</summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, int maxLocalGamers,
            NetworkSessionProperties searchProperties)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            IPEndPoint endPoint = EndPoint();
            Link link = Link.Connect(endPoint);
            if (link != null)
            {
                try
                {
                    link.Timeout = 3000;
                    link.Send(Link.Query, null);
                    BinaryReader r;
                    if (link.Read(out r) == Link.Info)
                    {
                        NetworkSessionType t = (NetworkSessionType)r.ReadByte();
                        NetworkSessionProperties properties = ReadProperties(r);
                        int max = r.ReadByte(), privateSlots = r.ReadByte(), count = r.ReadByte();
                        string hostTag = r.ReadString();
                        bool match = t == sessionType && max - count >= maxLocalGamers;
                        for (int i = 0; searchProperties != null && i < properties.Count; i++)
                        {
                            match &= searchProperties[i] == null || searchProperties[i] == properties[i];
                        }
                        if (match)
                        {
                            int openPrivate = Math.Min(privateSlots, max - count);
                            found.Add(new AvailableNetworkSession(link, endPoint, properties, hostTag, count,
                                max - count - openPrivate, openPrivate));
                            link = null;
                        }
                    }
                }
                catch (Exception) { }
                if (link != null)
                {
                    link.Close();
                }
            }
            return new AvailableNetworkSessionCollection(found);
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            List<SignedInGamer> profiles = Profiles(1);
            Link link = Link.Connect(availableSession.endPoint);
            if (link == null)
            {
                throw new NetworkSessionJoinException("The session is no longer available.");
            }
            try
            {
                link.Timeout = 5000;
                link.Send(Link.Hello, w =>
                {
                    w.Write((byte)profiles.Count);
                    profiles.ForEach(p => w.Write(p.Gamertag));
                });
                BinaryReader r;
                if (link.Read(out r) != Link.Welcome)
                {
                    throw new NetworkSessionJoinException("The session is full.");
                }
                NetworkSessionType t = (NetworkSessionType)r.ReadByte();
                NetworkSessionProperties properties = ReadProperties(r);
                int max = r.ReadByte(), privateSlots = r.ReadByte();
                NetworkSession s = new NetworkSession(t, max, privateSlots, properties, false);
                List<byte> mine = new List<byte>();
                for (int n = r.ReadByte(); n > 0; n--)
                {
                    mine.Add(r.ReadByte());
                }
                List<NetworkGamer> all = new List<NetworkGamer>();
                for (int n = r.ReadByte(); n > 0; n--)
                {
                    byte id = r.ReadByte();
                    string tag = r.ReadString();
                    bool host = r.ReadBoolean();
                    int k = mine.IndexOf(id);
                    NetworkGamer g = k >= 0 ? new LocalNetworkGamer(s, id, profiles[k], host)
                        : new NetworkGamer(s, id, tag, host);
                    g.SetReady(r.ReadBoolean());
                    all.Add(g);
                }
                s.AllGamers = new GamerCollection<NetworkGamer>(all);
                s.LocalGamers = new GamerCollection<LocalNetworkGamer>(all.OfType<LocalNetworkGamer>().ToList());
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

        /// <summary>Adds a local gamer; on the host only (the guest's gamers are set at Join).</summary>
        public void AddLocalGamer(SignedInGamer gamer)
        {
            if (!IsHost)
            {
                throw new NotSupportedException("The stand-in adds local gamers on the host only.");
            }
            LocalNetworkGamer g;
            lock (gate)
            {
                if (roster.Count >= MaxGamers)
                {
                    throw new InvalidOperationException("The session is full.");
                }
                g = new LocalNetworkGamer(this, (byte)nextId++, gamer, true);
                roster.Add(g);
            }
            LocalGamers = new GamerCollection<LocalNetworkGamer>(LocalGamers.Concat(new[] { g }).ToList());
            AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Concat(new[] { g }).ToList());
            inbox.Enqueue(new Message { Kind = Link.Joined, Gamers = new NetworkGamer[] { g } });
        }

        private static void WriteProperties(BinaryWriter w, NetworkSessionProperties p)
        {
            for (int i = 0; i < p.Count; i++)
            {
                w.Write(p[i].HasValue);
                w.Write(p[i] ?? 0);
            }
        }

        private static NetworkSessionProperties ReadProperties(BinaryReader r)
        {
            NetworkSessionProperties p = new NetworkSessionProperties();
            for (int i = 0; i < p.Count; i++)
            {
                bool has = r.ReadBoolean();
                int value = r.ReadInt32();
                p[i] = has ? value : (int?)null;
            }
            return p;
        }

        private void AcceptLoop()
        {
            while (!disposed)
            {
                Link link;
                try
                {
                    link = new Link(listener.AcceptTcpClient());
                }
                catch (Exception)
                {
                    return;
                }
                lock (gate)
                {
                    if (disposed)
                    {
                        link.Close();
                        return;
                    }
                    links.Add(link);
                }
                new Thread(() => ReceiveLoop(link)) { IsBackground = true, Name = "Net receive" }.Start();
            }
        }

        /// <summary>Queues each frame for Update. The host answers discovery queries and join requests
        /// here at once (under the lock), so Find and Join do not depend on the host's frame rate.</summary>
        private void ReceiveLoop(Link link)
        {
            try
            {
                while (!disposed)
                {
                    BinaryReader r;
                    byte kind = link.Read(out r);
                    if (IsHost && kind == Link.Query)
                    {
                        lock (gate)
                        {
                            link.Send(Link.Info, w =>
                            {
                                w.Write((byte)type);
                                WriteProperties(w, SessionProperties);
                                w.Write((byte)MaxGamers);
                                w.Write((byte)PrivateGamerSlots);
                                w.Write((byte)roster.Count);
                                w.Write(roster.Count > 0 ? roster[0].Gamertag : "");
                            });
                        }
                    }
                    else if (IsHost && kind == Link.Hello)
                    {
                        Hello(link, r);
                    }
                    else
                    {
                        inbox.Enqueue(new Message { Link = link, Kind = kind, Body = r });
                    }
                }
            }
            catch (Exception) { }
            link.Close();
            inbox.Enqueue(new Message { Link = link, Kind = Link.Closed });
        }

        private void Hello(Link link, BinaryReader r)
        {
            List<NetworkGamer> added = new List<NetworkGamer>();
            lock (gate)
            {
                int n = r.ReadByte();
                if (disposed || roster.Count + n > MaxGamers)
                {
                    link.Send(Link.Refused, null);
                    return;
                }
                for (int i = 0; i < n; i++)
                {
                    NetworkGamer g = new NetworkGamer(this, (byte)nextId++, r.ReadString(), false);
                    g.link = link;
                    added.Add(g);
                }
                roster.AddRange(added);
                link.Send(Link.Welcome, w =>
                {
                    w.Write((byte)type);
                    WriteProperties(w, SessionProperties);
                    w.Write((byte)MaxGamers);
                    w.Write((byte)PrivateGamerSlots);
                    w.Write((byte)added.Count);
                    added.ForEach(g => w.Write(g.Id));
                    w.Write((byte)roster.Count);
                    roster.ForEach(g => WriteGamer(w, g));
                });
            }
            inbox.Enqueue(new Message { Link = link, Kind = Link.Joined, Gamers = added.ToArray() });
        }

        private static void WriteGamer(BinaryWriter w, NetworkGamer g)
        {
            w.Write(g.Id);
            w.Write(g.Gamertag);
            w.Write(g.IsHost);
            w.Write(g.IsReady);
        }

        /// <summary>Sends a frame to every member connection except one.</summary>
        private void Broadcast(Link except, byte kind, Action<BinaryWriter> body)
        {
            foreach (Link l in members.ToArray())
            {
                if (l != except)
                {
                    l.Send(kind, body);
                }
            }
        }

        internal void Send(LocalNetworkGamer sender, byte[] bytes)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("NetworkSession");
            }
            Broadcast(null, Link.Data, w => { w.Write(sender.Id); w.Write(bytes); });
            byte[] own = new byte[bytes.Length + 1];
            own[0] = sender.Id;
            bytes.CopyTo(own, 1);
            inbox.Enqueue(new Message { Kind = Link.Data, Body = new BinaryReader(new MemoryStream(own)) });
        }

        internal void SendReady(NetworkGamer gamer)
        {
            if (!disposed)
            {
                Broadcast(null, Link.Ready, w => { w.Write(gamer.Id); w.Write(gamer.IsReady); });
            }
        }

        private NetworkGamer ById(byte id)
        {
            return AllGamers.FirstOrDefault(g => g.Id == id);
        }

        /// <summary>Hands out what arrived since the last call: packets into the local gamers' queues,
        /// GamerJoined, GamerLeft and SessionEnded. A handler may dispose the session; then the rest
        /// stays undelivered.</summary>
        public void Update()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("NetworkSession");
            }
            Message m;
            while (!disposed && inbox.TryDequeue(out m))
            {
                Handle(m);
            }
        }

        private void Handle(Message m)
        {
            BinaryReader r = m.Body;
            switch (m.Kind)
            {
                case Link.Data:
                    NetworkGamer sender = ById(r.ReadByte());
                    byte[] bytes = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
                    if (sender == null)
                    {
                        return;
                    }
                    foreach (LocalNetworkGamer g in LocalGamers)
                    {
                        g.packets.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, bytes));
                    }
                    if (IsHost && m.Link != null)
                    {
                        Broadcast(m.Link, Link.Data, w => { w.Write(sender.Id); w.Write(bytes); });
                    }
                    break;
                case Link.Ping:
                    int seq = r.ReadInt32();
                    m.Link.Send(Link.Pong, w => w.Write(seq));
                    break;
                case Link.Ready:
                    NetworkGamer who = ById(r.ReadByte());
                    bool ready = r.ReadBoolean();
                    if (who != null && !who.IsLocal)
                    {
                        who.SetReady(ready);
                        if (IsHost)
                        {
                            Broadcast(m.Link, Link.Ready, w => { w.Write(who.Id); w.Write(ready); });
                        }
                    }
                    break;
                case Link.Joined:
                    NetworkGamer[] gamers = m.Gamers;
                    if (gamers == null)
                    {
                        NetworkGamer g = new NetworkGamer(this, r.ReadByte(), r.ReadString(), r.ReadBoolean());
                        g.SetReady(r.ReadBoolean());
                        gamers = new[] { g };
                    }
                    if (IsHost && m.Link != null && !members.Contains(m.Link))
                    {
                        members.Add(m.Link);
                    }
                    if (IsHost)
                    {
                        foreach (NetworkGamer g in gamers)
                        {
                            Broadcast(m.Link, Link.Joined, w => WriteGamer(w, g));
                        }
                    }
                    AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Union(gamers).ToList());
                    foreach (NetworkGamer g in gamers)
                    {
                        Raise(GamerJoined, new GamerJoinedEventArgs(g));
                    }
                    break;
                case Link.Left:
                    Remove(AllGamers.Where(g => g.Id == r.ReadByte()).ToList());
                    break;
                case Link.Closed:
                    members.Remove(m.Link);
                    List<NetworkGamer> gone = AllGamers.Where(g => IsHost ? g.link == m.Link : !g.IsLocal).ToList();
                    if (IsHost)
                    {
                        lock (gate)
                        {
                            roster.RemoveAll(gone.Contains);
                            links.Remove(m.Link);
                        }
                        gone.ForEach(g => Broadcast(null, Link.Left, w => w.Write(g.Id)));
                    }
                    Remove(gone);
                    if (!IsHost && !ended && !disposed)
                    {
                        ended = true;
                        Raise(SessionEnded, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession));
                    }
                    break;
            }
        }

        private void Remove(List<NetworkGamer> gone)
        {
            AllGamers = new GamerCollection<NetworkGamer>(AllGamers.Except(gone).ToList());
            foreach (NetworkGamer g in gone)
            {
                g.HasLeftSession = true;
                Raise(GamerLeft, new GamerLeftEventArgs(g));
            }
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null && !disposed)
            {
                handler(this, args);
            }
        }

        /// <summary>Closes the connections; the other machine sees GamerLeft (and, if this was the
        /// host, SessionEnded) on its next Update. Safe from inside an event handler.</summary>
        public void Dispose()
        {
            lock (gate)
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
            }
            if (listener != null)
            {
                listener.Stop();
            }
            lock (gate)
            {
                links.ForEach(l => l.Close());
            }
            members.ForEach(l => l.Close());
        }
    }
}
