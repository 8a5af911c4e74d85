/*
 * Adapts the data-driven scatter animation for a big-icon slot. Before win lines, it plays the
 * expanding wild start set between disabling and re-enabling the bottom panel, with the cheat area
 * disabled and enabled by the same commands. The scatter line animation plays the base animation
 * with the super stack animation in parallel, but only when a big-icon retrigger is possible.
 * SuperStackAnimationBuilder is a public field and must be set before that check passes.
 */
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using SYDENOR.Common.Proto;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconsAnimation;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.BigIcons
{
    class CashSlotBigIconScatterAnimationComponent : DataDrivenScatterAnimationComponent
    {
        public IAnimationBuilderBase SuperStackAnimationBuilder;

        public CashSlotBigIconScatterAnimationComponent(MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
        }

        protected override AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            var actionBuilder = CompositeActionBuilder.CreateSeriesActionBuilder(FeaturesEventDto);
            // The bottom panel stays disabled until the expanding wild start set has finished,
            // because the three steps run in series.
            actionBuilder.Add(new SeriesAction(
                new RunCommandAction(new DisableBottomPanelCommand(null, MachinesEventAggregator.DisableCheatArea)),
                new GetFeatureAnimationCommand(FeaturesEventDto,
                        "Expanding Wild",
                        "Start Set")
                    .GetCommandResult(),
                new RunCommandAction(new EnableBottomPanelCommand(null, MachinesEventAggregator.EnableChaetArea))));

            return actionBuilder.Build();
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new ParallelInterval(base.BuildScatterLineAnimation(currentResponse, previousResponse), GetBigScatterAnimation());
        }

        /// <summary>
        /// This is true when at least one win line is a scatter and not a bonus, and the next spin
        /// is not the first free spin. For example, a scatter win that starts free spins returns
        /// false, while a scatter win during ongoing free spins returns true.
        /// </summary>
        protected virtual bool IsBigIconRetriggerPossible()
        {
            return CurrentResponse.WinLines.Any(line => line.IsScatter && !line.IsBonus) &&
                   !CurrentResponse.Spin.NextSpinWillBeFirstFreeSpin;
        }

        AbstractIntervalAction GetBigScatterAnimation()
        {
            if (IsBigIconRetriggerPossible())
            {
                return SuperStackAnimationBuilder.GetFeatureAnimation(FeaturesEventDto);
            }

            // An empty action leaves the parallel interval with only the base scatter animation.
            return new EmptyIntervalAction();
        }
    }
}
