/*
 * Exposes the state machine of a scene control node as an ISliderResource; the machine is read
 * once in the constructor and kept for the object's lifetime.
 */
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts;


namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Implementation
{
    public class SliderResourceV2 : ISliderResource
    {
        #region constructors

        public SliderResourceV2(ControlNode node)
        {
            StateMachine = node.StateMachine;
        }

        #endregion constructors

        #region properties

        public StateMachine StateMachine { get; }

        #endregion properties
    }
}
