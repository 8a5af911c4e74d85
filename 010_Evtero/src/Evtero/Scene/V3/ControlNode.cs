using Evtero.Fsm;

namespace Evtero.Scene.V3
{
    /// <summary>A container driven by a state machine (the art's animations and states), running while the node is initialized.</summary>
    public class ControlNode : ContainerNode
    {
        public ControlNode(Game game) : base(game)
        {
        }

        public ControlNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public StateMachine StateMachine { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (StateMachine != null)
                StateMachine.Start();
        }

        protected override void OnDeinitialize()
        {
            if (StateMachine != null)
                StateMachine.Stop();
            base.OnDeinitialize();
        }
    }
}
