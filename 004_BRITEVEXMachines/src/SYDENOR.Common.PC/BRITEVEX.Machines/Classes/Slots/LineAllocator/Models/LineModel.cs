namespace BRITEVEX.Machines.Slots.LineAllocator
{
    /// <summary>What the line allocator builds for a machine: its win lines, each symbol's bounds and each reel's bounds.</summary>
    public class LineModel
    {
        public Polyline.PolylineSheet LinesData;
        public Polyline.PolylineSheet SymbolsData;
        public Polyline.PolylineSheet ReelsData;
    }
}
