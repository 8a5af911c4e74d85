/*
 * Holds a game field's index and its reel count as plain mutable fields.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class GameFieldGeometryModel
    {
        public int GameFieldIndex;
        public int ReelsAmount;
    }
}
