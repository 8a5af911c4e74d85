/*
 * On each spin response, rewrites the text shown on every view-reel icon with id IconId, and on a
 * ReplaceIconId icon at the same position, with a jackpot amount.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon;

namespace BRITEVEX.Machines.Slots.Components.ViewReelsIconTextReplacement
{
    public class ViewReelsIconTextReplacementComponent : SlotComponentBase
    {
        /// <summary>
        /// Both ids are public fields and are read at each response, so they must be set before
        /// spins arrive.
        /// </summary>
        public int IconId;
        public int ReplaceIconId;
        
        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.MakeRequest.ParamedEntered += OnResponse;
        }

        protected override void OnStop()
        {
            // Unsubscribes before base.OnStop, the reverse of the order used in OnStart.
            StateMachine.MakeRequest.ParamedEntered -= OnResponse;
            base.OnStop();
        }

        void OnResponse(SpinResponseEx current, SpinResponseEx previous)
        {
            var command = new ChangeIconTextAggregatorCommand(
                new ViewReelsIconTextSourceCommand(current.Icons, current.FeaturesTrigger, IconId, ReplaceIconId),
                GameEnvironment.IconModel);
            
            // The source command builds the text list, and the aggregator applies it to
            // GameEnvironment.IconModel.
            command.Execute();
        }
    }
}
