/*
 * Stores the active screen globally and a flag marking that a screen switch has just happened.
 */
namespace VelvoTix
{
    public class GameStatesManager
    {
        public enum GameStates { Startscreen, ActionPart, Options, StrategyPart, Summary, Loading, ChooseMap, OnlineMenu, ChooseStartPosition, Credits, Tutorial };
        public static GameStates ActState;
        public static bool IsStateChanged;
    }
}
