/*
 * Decodes a round result: a flag above zero means a win, zero or below means picks, and the value
 * is truncated to int.
 */
using System;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    internal static class Helper
    {
        private static WinType ToWinType(object o)
        {
            return Convert.ToInt32(o) > 0 ? WinType.Win : WinType.Picks;
        }

        internal static Result GetResult(object winType, double value)
        {
            return new Result { WinType = ToWinType(winType), Value = (int)value };
        }
    }
}
