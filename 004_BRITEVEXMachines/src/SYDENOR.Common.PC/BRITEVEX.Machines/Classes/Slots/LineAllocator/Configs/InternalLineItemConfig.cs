using Evtero;

namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    /// <summary>
    /// One win line as the line allocator lays it out: its row on each reel (Cells, one per reel, left to right) or, for a
    /// multi-directional line, the cells it passes in order (CellsMD); where it starts and ends beside the reels, and its color.
    /// </summary>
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
