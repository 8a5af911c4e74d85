/*
 * Lets code call Marshal on a Game, forwarding the action to ContextMarshaller.
 */
using System;

namespace Evtero.Scene
{
    public static class GameMarshalExtensions
    {
        public static void Marshal(this Game game, Action action)
        {
            ContextMarshaller.Marshal(game, action);
        }
    }
}
