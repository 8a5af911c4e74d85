using Evtero.Components;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A control node (state machine driven) whose children are drawn with its own render states, as a RenderStatesNode's
    /// are (the lobby's game icon node sets its blending).
    /// </summary>
    public class RenderStatesControlNode : ControlNode
    {
        private readonly RenderStates _renderStates = new RenderStates();

        public RenderStatesControlNode(Game game) : this(game, RegistrationOptions.None)
        {
        }

        public RenderStatesControlNode(Game game, RegistrationOptions registrationOptions) : base(game)
        {
            RegistrationOptions = registrationOptions;
        }

        public RegistrationOptions RegistrationOptions { get; }

        public RenderStates RenderStates
        {
            get { return _renderStates; }
        }
    }
}
