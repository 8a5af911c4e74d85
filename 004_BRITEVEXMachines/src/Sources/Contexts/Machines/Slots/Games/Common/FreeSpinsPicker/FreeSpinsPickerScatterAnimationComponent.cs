/*
 * Data-driven scatter animation. Its step after the general win lines launches the free spins
 * picker game through the injected IFreeSpinsPickerLauncher.
 */
using Evtero.Actions.Interval;
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPicker
{
    public class FreeSpinsPickerScatterAnimationComponent : DataDrivenScatterAnimationComponent
    {
        private readonly IFreeSpinsPickerLauncher _pickerLauncher;

        public FreeSpinsPickerScatterAnimationComponent(
            IFreeSpinsPickerLauncher pickerLauncher,
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            ArtEngineComponent artMainEngine = null)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
            _pickerLauncher = pickerLauncher;
        }

        protected override AbstractIntervalAction GetFeatureAnimationAfterGeneralWinLines()
        {
            // The launch is wrapped in an interval action, so it runs in sequence at this point of
            // the animation rather than when the action is built.
            return new FuncIntervalAction(() => _pickerLauncher.StartPickerGame(), true);
        }
    }
}
