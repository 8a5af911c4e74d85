/*
 * Deserialized paylines layout: the reel grid size plus each line's cells as an int array.
 */
namespace BRITEVEX.Machines.GameMode
{
    public class LinesConfig
    {
        public class LineDescription
        {
            public int[] cells;
        }

        public int reelsRowsCount;
        public int reelsColumnsCount;
        public LinesConfig.LineDescription[] lines;
    }
}
