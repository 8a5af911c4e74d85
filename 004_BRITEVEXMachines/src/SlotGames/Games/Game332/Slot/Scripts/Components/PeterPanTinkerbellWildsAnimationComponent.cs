/*
 * Owns the Tinkerbell wild activator for the game and exposes it to the spin animation component.
 * The activator is created in OnInitialize with the game environment, so the property is null
 * before initialization.
 */
using Evtero.Entities;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanTinkerbellWildsAnimationComponent : SlotComponentBase
    {
        readonly MachinesEventAggregator _eventAggregatort;
        PeterPanTinkerbellWildsAnimationActivator _tinkerbellWildsAnimationActivator;

        internal PeterPanTinkerbellWildsAnimationActivator TinkerbellWildsAnimationActivator
        {
            get { return _tinkerbellWildsAnimationActivator; }
        }

        public PeterPanTinkerbellWildsAnimationComponent(MachinesEventAggregator eventAggregatort)
        {
            _eventAggregatort = eventAggregatort;
        }

        protected override void OnInitialize()
        {
            // The game environment is only available here, not in the constructor.
            _tinkerbellWildsAnimationActivator = new PeterPanTinkerbellWildsAnimationActivator(GameEnvironment, _eventAggregatort);
        }
    }
}
