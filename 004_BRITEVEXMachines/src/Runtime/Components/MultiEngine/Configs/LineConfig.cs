using Evtero.Polyline;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Configs
{
    /// <summary>The sheets one engine's lines are drawn from: the line polylines, the reels' bounds and the symbols' bounds.</summary>
    public class LineConfig
    {
        public PolylineSheet PolylineSheet { get; set; }

        public PolylineSheet ReelsBounds { get; set; }

        public PolylineSheet SymbolsBounds { get; set; }
    }
}
