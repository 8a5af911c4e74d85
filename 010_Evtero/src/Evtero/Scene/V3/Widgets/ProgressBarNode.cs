namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A control showing a value between a minimum and a maximum (0 to 1 until set).</summary>
    public class ProgressBarNode : ControlNode
    {
        public ProgressBarNode(Game game) : base(game)
        {
            Numeric = new Numeric();
            Numeric.Max = 1;
        }

        public Numeric Numeric { get; private set; }
    }
}
