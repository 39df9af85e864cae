// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices (the console's sign-in, guide and
// marketplace), which MonoGame lacks. Only the members the game calls. A pad that is connected has
// a local signed-in profile; the guide shows nothing; the title always runs as a trial (unpaid):
// only a test's own call to Guide.SimulateTrialMode changes that.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum GamerPresenceMode { AtMenu, AtTitleScreen, AtEvent, CoOpLevel, DifficultyMedium, TutorialMode, WatchingCredits }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get { return true; } }
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        /// <summary>Name shown to other gamers; setting VELVOTIX_GAMERTAG, else the user's name.</summary>
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex index)
        {
            PlayerIndex = index;
            string tag = Environment.GetEnvironmentVariable("VELVOTIX_GAMERTAG");
            Gamertag = String.IsNullOrEmpty(tag) ? Environment.UserName : tag;
            if (index != PlayerIndex.One)
            {
                Gamertag += " " + ((int)index + 1);
            }
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPresence Presence { get; } = new GamerPresence();
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    /// <summary>A profile is signed in on each pad that is connected; the same instance every time.</summary>
    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] profiles = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                if (!GamePad.GetState(index).IsConnected)
                {
                    return null;
                }
                return profiles[(int)index] ?? (profiles[(int)index] = new SignedInGamer(index));
            }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        private static bool trial = true;

        /// <summary>The stand-in never shows a guide screen over the game.</summary>
        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode { get { return trial; } }

        /// <summary>As XNA's: for tests only.</summary>
        public static bool SimulateTrialMode { get { return trial; } set { trial = value; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Guide: sign-in is not available here; a connected pad is signed in.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide: the marketplace is not available here; nothing can be bought.");
        }

        public static void ShowFriends(PlayerIndex player)
        {
            Console.WriteLine("Guide: the friends list is not available here.");
        }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession)
        {
            Gamer = gamer;
            IsCurrentSession = isCurrentSession;
        }

        public SignedInGamer Gamer { get; private set; }
        public bool IsCurrentSession { get; private set; }
    }
}
