namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    /// <summary>One step of a multi-directional line: the cell it passes, by reel and line (row).</summary>
    public struct LineCell
    {
        public readonly int Reel;
        public readonly int Line;

        public LineCell(int reel, int line)
        {
            Reel = reel;
            Line = line;
        }

        public int GetReel()
        {
            return Reel;
        }

        public int GetLine()
        {
            return Line;
        }
    }
}
