/*
 * Holds one star pick: its type and amount, and whether it was the last one.
 */
using NewMinigameEngine.Core;
using System;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class FreeSpinGameDto : DtoBase
    {
        public StarType Type;
        public int Amount;
        public int Star;
        public bool Last;
        public StarType[] Types;
    }
}
