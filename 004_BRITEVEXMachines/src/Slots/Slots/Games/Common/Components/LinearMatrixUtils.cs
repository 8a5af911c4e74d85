/*
 * Converts between column/row positions and row-major linear indexes, where index = row *
 * columnCount + column. Example with 5 columns: column 2, row 1 gives 7, and 7 maps back to column
 * 2 (7 % 5) and row 1 (7 / 5).
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class LinearMatrixUtils
    {
        public static int GetLinearIndex(int column, int row, int columnCount)
        {
            return row * columnCount + column;
        }

        public static int GetLinearSize(int columnCount, int rowCount)
        {
            return columnCount * rowCount;
        }

        public static void GetPositionFromLinearIndex(int linearIndex, int columnCount, out int column, out int row)
        {
            column = LinearToColumnIndex(linearIndex, columnCount);
            row = LinearToRowIndex(linearIndex, columnCount);
        }

        public static Point LinearToMatrixIndex(int linearIndex, int columnCount)
        {
            Point point = new Point();
            // The out arguments write straight into the point's X and Y, so these have to be
            // fields, not properties.
            GetPositionFromLinearIndex(linearIndex, columnCount, out point.X, out point.Y);
            return point;
        }

        public static int LinearToColumnIndex(int linearIndex, int columnCount)
        {
            return linearIndex % columnCount;
        }

        public static int LinearToRowIndex(int linearIndex, int columnCount)
        {
            return linearIndex / columnCount;
        }

        /// <summary>
        /// Returns the linear index of each row on one reel, treating reels as columns. Example:
        /// reel 1 with 5 reels and 3 lines gives 1, 6, 11.
        /// </summary>
        public static int[] GetPositionsOnConcreteReel(int reel, int reelsCount, int linesCount) 
        {
            var result = new int[linesCount];
            for (int i = 0; i < linesCount; i++)
            {
                result[i] = (i*reelsCount) + reel;
            }
            return result;
        }
    }
}
