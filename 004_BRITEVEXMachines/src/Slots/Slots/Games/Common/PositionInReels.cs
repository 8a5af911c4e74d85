/*
 * An immutable column and row pair that names one cell in the reel grid.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    public struct PositionInReels
    {
        public readonly int Column;
        public readonly int Row;

        public PositionInReels(int column, int row)
        {
            Column = column;
            Row = row;
        }
    }
}
