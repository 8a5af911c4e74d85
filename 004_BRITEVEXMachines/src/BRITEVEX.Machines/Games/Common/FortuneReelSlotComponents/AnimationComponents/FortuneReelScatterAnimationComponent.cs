/*
 * Plays the scatter part of a fortune-reel win. After the general win-line set, it plays a sound
 * together with animations for every winning scatter or wild icon. When the next spin is the first
 * free spin, it also runs a sequence after the win lines. That sequence disables the bottom panel,
 * hides the free-spin indicator, shows a counter popup of spins won and already held, and enables
 * the panel again. Icon positions come from the current response's win lines, filtered by the icon
 * ids configured in Params.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Common;
using Evtero.Utils;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.CounterPopup;
using BRITEVEX.SlotEventDispatcher;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.AnimationComponents
{
    public class FortuneReelScatterAnimationComponent : DataDrivenScatterAnimationComponent
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;

        /// <summary>
        /// The first aggregator goes to the base. The field keeps the third argument, which is the
        /// one the bottom-panel commands use.
        /// </summary>
        public FortuneReelScatterAnimationComponent(MachinesEventAggregator machinesEventAggregator, ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, MachinesEventAggregator machinesEventAggregator1)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
            _machinesEventAggregator = machinesEventAggregator1;
        }

        protected override AbstractIntervalAction GetFeatureAnimationAfterWinLines()
        {
            // Any spin that does not lead into the first free spin gets a zero-length action, so
            // nothing extra plays.
            if (!CurrentResponse.Spin.NextSpinWillBeFirstFreeSpin)
            {
                return new EmptyIntervalAction(0);
            }

            // Runs in order, so the indicator is hidden before the popup and the panel stays
            // disabled until the popup action completes.
            var showFreeSpinCounter = new SeriesAction(
                new RunCommandAction(new DisableBottomPanelCommand(null, _machinesEventAggregator.DisableCheatArea)),
                new DispatchEventAction(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("HideFreeSpinsIndicator")),
                new ShowPopupAction("ShowFsCounterEventId", GameEnvironment.SlotEventDispatcher, new CounterFloatingPopupEventInfo(CurrentResponse.Spin.FreeSpinsWon, CurrentResponse.Spin.FreeSpinsLeft - CurrentResponse.Spin.FreeSpinsWon)),
                new RunCommandAction(new EnableBottomPanelCommand(null, _machinesEventAggregator.EnableChaetArea))
                );
            return new SeriesAction(new[] { showFreeSpinCounter });
        }

        protected override AbstractIntervalAction GetWinLineFeatureAnimation(SpinResponseEx currentResponse)
        {
            // The scatter icons play only after the configured "Win Lines" animation finishes.
            return new SeriesAction(FeaturesEventDto.GetAnimationById("Win Lines", "General win lines Set"), GetActiveScatterIconsAnimation(currentResponse));
        }

        private AbstractIntervalAction GetActiveScatterIconsAnimation(SpinResponseEx currentResponse)
        {
            var seriesActionBuilder = SeriesActionBuilder.CreateActionBuilder();

            var scatterIconPositionInfos = GetScatterIconPositionInfos(currentResponse);
            // With no matching icons the builder stays empty, so neither the sound nor the
            // animations run.
            if (scatterIconPositionInfos.Count > 0)
            {
                // The sound is taken from the first matching icon only, even when several ids
                // match.
                var scatterSound = GameEnvironment.ReelEngine.IconModel.GetIconSound(scatterIconPositionInfos[0].IconId);
                seriesActionBuilder.Add(new PlaySoundAction(scatterSound));

                var parallelBuilder = ParallelActionBuilder.CreateActionBuilder();
                foreach (var reelLinePositionIconInfo in scatterIconPositionInfos)
                {
                    // All icons animate together. StopSoundAction runs once the longest of them
                    // has finished.
                    parallelBuilder.Add(new PlayIconAnimationAction(GameEnvironment.ReelEngine, reelLinePositionIconInfo));
                }

                seriesActionBuilder.AppendBuilder(parallelBuilder);

                seriesActionBuilder.Add(new StopSoundAction(scatterSound));
            }

            return seriesActionBuilder.Build();
        }

        private List<ReelLinePositionIconInfo> GetScatterIconPositionInfos(SpinResponseEx currentResponse)
        {
            // Wild ids are included, so wilds on a winning line animate together with the
            // scatters.
            var iconIds = new List<int>();
            iconIds.AddRange(Params.ScatterIcons);
            iconIds.AddRange(Params.WildIcons);

            return new GetReelLinePositionIconInfosByIconIdFromWinLinesCommand(currentResponse, iconIds).GetCommandResult();
        }
    }
}
