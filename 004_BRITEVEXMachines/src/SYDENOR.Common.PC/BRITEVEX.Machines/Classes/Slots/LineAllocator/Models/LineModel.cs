/*
 * Holds the polyline sheets for the lines, symbols and reels of one layout.
 */
namespace BRITEVEX.Machines.Slots.LineAllocator
{
    public class LineModel
    {
        public Polyline.PolylineSheet LinesData;
        public Polyline.PolylineSheet SymbolsData;
        public Polyline.PolylineSheet ReelsData;
    }
}
