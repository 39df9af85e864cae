/*
 * Wraps one XNA NetworkSession for a two-player match: CreateNetGame hosts one, FindSession joins
 * the first match with the same skill property, and UpdateNetwork must be called regularly to pump
 * it. After either path AddEventHandler hooks the session's events. When the session ends, a gamer
 * leaves or the game ends, the session is disposed and the field set to null, so every user of
 * session has to check for null. A shared PacketWriter and PacketReader serve sending and
 * receiving, and RefreshPacketReaderWriter replaces both.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace VelvoTix
{
    public class Networking
    {
        /// <summary>
        /// Null until CreateNetGame or FindSession assigns it, and again after any end handler
        /// disposes it.
        /// </summary>
        public NetworkSession session;
        public AvailableNetworkSessionCollection colSessions;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GameEndedEventArgs> GameEnded;

        public PacketWriter packetWriter = new PacketWriter();
        public PacketReader packetReader = new PacketReader();

        public Networking()
        {
            session = null;
        }

        private void AddEventHandler()
        {
            // Has to run after session is assigned, otherwise it throws.
            if (session == null)
            {
                throw new ArgumentNullException("Es existiert keine Session");
            }

            session.GamerJoined += OnGamerJoined;
            session.SessionEnded += OnSessionEnded;
            session.GamerLeft += OnGamerLeft;
            session.GameStarted += OnGameStarted;
            session.GameEnded += OnGameEnded;

            // Sets up the event handler which is called when an invitation is accepted, once per
            // instance however many sessions it creates or joins.
            NetworkSession.InviteAccepted -=
                new EventHandler<Microsoft.Xna.Framework.GamerServices.InviteAcceptedEventArgs>(NetworkSession_InviteAccepted);
            NetworkSession.InviteAccepted +=
                new EventHandler<Microsoft.Xna.Framework.GamerServices.InviteAcceptedEventArgs>(NetworkSession_InviteAccepted);
        }

        void NetworkSession_InviteAccepted(object sender,
            Microsoft.Xna.Framework.GamerServices.InviteAcceptedEventArgs e)
        {
            // si al menos una sesión se está ejecutando localmente, se le agrega un jugador.
            if (e.IsCurrentSession && session != null && session.AllGamers.Count == 1)
            {
                session.AddLocalGamer(e.Gamer);
            }
        }

        /// <summary>
        /// Empty and virtual, like OnGameStarted, so a subclass can react by overriding either.
        /// </summary>
        protected virtual void OnGamerJoined(Object oSender, GamerJoinedEventArgs oEventArgs)
        {

        }

        public virtual void OnSessionEnded(Object oSender, NetworkSessionEndedEventArgs oEventArgs)
        {
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
        }

        /// <summary>
        /// One departing gamer ends this side's session too, disposing it just as OnSessionEnded
        /// does.
        /// </summary>
        public virtual void OnGamerLeft(Object oSender, GamerLeftEventArgs oEventArgs)
        {
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
        }

        public virtual void OnGameStarted(object oSender, GameStartedEventArgs oEventArgs)
        {
        }

        public virtual void OnGameEnded(Object oSender, GameEndedEventArgs oEventArgs)
        {
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
        }

        public void UpdateNetwork()
        {
            if (session != null)
            {
                session.Update();
            }
        }

        /// <summary>
        /// New instances replace the fields; anything still holding the old writer or reader keeps
        /// using those.
        /// </summary>
        public void RefreshPacketReaderWriter()
        {
            packetWriter = new PacketWriter();
            packetReader = new PacketReader();
        }

        /// <summary>
        /// Create Game for Multiplayer
        /// </summary>
        public void CreateNetGame(int skill, bool privSl)
        {
            /* Properties for sorting the games */
            NetworkSessionProperties properties = new NetworkSessionProperties();
            int privateSlots;
            // Slot 0 carries the skill value; FindSession searches on the same slot, so only equal
            // skill values meet.
            properties[0] = skill;
            // The session is a PlayerMatch with one local gamer and at most two gamers in all;
            // privSl reserves one of those two as a private slot.
            if (privSl)
            {
                privateSlots = 1;
            }
            else
            {
                privateSlots = 0;
            }
                //Erstellung der Session
            session = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2, privateSlots
                , properties);
                //Host-Migration nicht erlauben
            session.AllowHostMigration = false;
                //Join in progress of game nicht erlauben
            session.AllowJoinInProgress = false;
            // Handlers are hooked only after host migration and join-in-progress are turned off.
            AddEventHandler();
        }

        public void FindSession(int skill)
        {
            //session finden und beitreten 
                    //Properties for sorting the games 
            NetworkSessionProperties properties = new NetworkSessionProperties();
            properties[0] = skill;
            // Looks for PlayerMatch sessions with one local gamer and the same slot-0 skill; with
            // no results session keeps its previous value.
            colSessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, properties);
            if (colSessions.Count > 0)
            {
                
                foreach (AvailableNetworkSession available in colSessions)
                {
                    // weAreIn is set true right after joining, so the first available session is
                    // always the one joined and the loop stops there.
                    session = null;
                    bool weAreIn = false;
                    // Busy-waits on the calling thread until the quality-of-service data is
                    // available, however short the round trip. The game freezes during the wait.
                    do
                    {
                        /* no lag */
                    } while (!available.QualityOfService.IsAvailable);
                    session = NetworkSession.Join(available);
                    //EventHandler hinzufügen für Funktionalität
                    AddEventHandler();
                    weAreIn = true;
                    if (weAreIn)
                    {
                        break;
                    }
                }
            }
        }
    }
}
