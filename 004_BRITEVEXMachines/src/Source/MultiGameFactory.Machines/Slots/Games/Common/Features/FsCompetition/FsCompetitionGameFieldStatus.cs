/*
 * Mutable per-game-field competition state: chosen and active flags, points, old and new prize,
 * multiplier and the list of steps.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    public class FsCompetitionGameFieldStatus
    {
        public int GameFieldId;
        public bool Chosen;
        public bool Active;
        public int Points;
        public double OldPrize;
        public double Prize;
        public int Multiplier;
        public List<CompetitionStep> Steps;
    }
}
