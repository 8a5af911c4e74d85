/*
 * Holds the outcome of one ball pick: BallType classifies the result, and DimStates holds one
 * visual label per response entry, filled only for some outcomes.
 */
using System.Collections.Generic;
using Evtero;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class BallDto : DtoBase
    {
        public BallTypes BallType;
        public List<FastString> DimStates;

        public enum BallTypes
        {
            WinPoints,
            WinLife,
            WolfLose,
            PersonLose,
            Win,
            Lose
        }
    }
}
