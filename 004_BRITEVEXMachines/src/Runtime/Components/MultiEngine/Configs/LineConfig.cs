/*
 * Holds three polyline sheets for a layout: lines, reel bounds and symbol bounds.
 */
namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Configs
{
    public class LineConfig
    {
        public PolylineSheet PolylineSheet { get; set; }

        public PolylineSheet ReelsBounds { get; set; }

        public PolylineSheet SymbolsBounds { get; set; }
    }
}
