/*
 * At initialization, moves the InitToBonusRecovery transition to the end of the init state's
 * transition list.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using Components;

    internal class PagodaPeautiesFixRecoverySequenceComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            var transitions = GameEnvironment.GameStateMachine.InitGame;
            var transition = transitions.Transitions.Find(x => x is ReelsEngine.BaseGame.StateMachine.Transitions.InitToBonusRecovery<Machines.Networking.Model.SpinResponseEx>);
            // Removing and re-adding the same instance places it last, and the list keeps its
            // size.
            transitions.Transitions.Remove(transition);
            transitions.Transitions.Add(transition);
        }
    }
}
