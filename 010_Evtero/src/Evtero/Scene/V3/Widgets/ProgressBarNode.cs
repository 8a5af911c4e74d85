/*
 * A control whose progress value is held in a Numeric created with a maximum of 1.
 */
namespace Evtero.Scene.V3.Widgets
{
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
