/*
 * One drawn line: its cells as indexes or reel/line pairs, start and end points, and colour. By
 * default the cells are empty and the colour is white.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    public class InternalLineItemConfig
    {
        public int[] Cells;
        public LineCell[] CellsMD;
        public Vector2D StartAt;
        public Vector2D EndAt;
        public Color Color;

        public InternalLineItemConfig()
        {
            Cells = new int[0];
            CellsMD = new LineCell[0];
            Color = Color.White;
        }
    }
}
