/*
 * Stops the anticipation animation on every reel counted by the reels config, sending the same
 * icon index, -1 unless given, to each Stop call.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Anticipators
{
    public class StopAllAnticipatorsCommand : ICommand
    {
        protected readonly IReelAnimationActivator AnticipatorActivator;
        protected readonly IReelsConfig ReelsConfig;
        protected readonly int IconIndex;

        public StopAllAnticipatorsCommand(IReelAnimationActivator anticipatorActivator, IReelsConfig reelsConfig, int iconIndex = -1)
        {
            AnticipatorActivator = anticipatorActivator;
            ReelsConfig = reelsConfig;
            IconIndex = iconIndex;
        }

        public void Execute()
        {
            // Stop is sent for every reel, not only those where an animation was started, each
            // time with -1 as the position argument.
            for (int i = 0; i < ReelsConfig.ReelCount; i++)
            {
                var parameters = new ReelActivatorParameters(i, -1, IconIndex);

                AnticipatorActivator.Stop(parameters);
            }
        }
    }
}
