using System;

namespace Evtero.Scene
{
    /// <summary>
    /// Runs code on a game's own thread from scene code (MiniGame10's cockpit takes a particle object off its parent this
    /// way): the game's form of <see cref="ContextMarshaller.Marshal(Game, Action)"/>, which waits until it has run.
    /// </summary>
    public static class GameMarshalExtensions
    {
        public static void Marshal(this Game game, Action action)
        {
            ContextMarshaller.Marshal(game, action);
        }
    }
}
