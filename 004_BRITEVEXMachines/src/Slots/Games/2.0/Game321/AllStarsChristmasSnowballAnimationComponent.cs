/*
 * Owns the snowball animation activator that the regular and free-spin animation components take
 * through their constructors.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game321
{
    internal class AllStarsChristmasSnowballAnimationComponent : SlotComponentBase
    {
        internal AllStarsChristmasSnowballAnimationActivator SnowballAnimationActivator
        {
            get { return _snowballAnimationActivator; }
        }

        private readonly MachinesEventAggregator _eventAggregatort;
        private AllStarsChristmasSnowballAnimationActivator _snowballAnimationActivator;

        public AllStarsChristmasSnowballAnimationComponent(MachinesEventAggregator eventAggregatort)
        {
            _eventAggregatort = eventAggregatort;
        }
        
        /// <summary>
        /// The activator needs GameEnvironment and Params, so it is created here.
        /// SnowballAnimationActivator returns null until this has run.
        /// </summary>
        protected override void OnInitialize()
        {
            _snowballAnimationActivator = new AllStarsChristmasSnowballAnimationActivator(GameEnvironment, _eventAggregatort, Params);
        }
    }
}
