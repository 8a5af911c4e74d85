/*
 * A control node that owns one RenderStates instance and records the registration options it was
 * built with. The one-argument constructor uses RegistrationOptions.None.
 */
using Evtero.Components;

namespace Evtero.Scene.V3
{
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

        /// <summary>
        /// Get-only, so the options cannot change after construction.
        /// </summary>
        public RegistrationOptions RegistrationOptions { get; }

        public RenderStates RenderStates
        {
            get { return _renderStates; }
        }
    }
}
