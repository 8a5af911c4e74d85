/*
 * Holds a fixed feature bet multiplier that is read once from the start-game config and announced
 * when the slot state initializes. The value does not change after OnInitialize, so
 * FeatureBetChanged fires only on the init event.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureBet
{
    using Contracts;
    using Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
    using System;
    using System.Linq;
    using BRITEVEX.Machines.Networking.Model;
    using Core.Controllers.Infra.Events;

    public class ConstantsFeatureBetComponent : SlotComponentBase, IFeatureBet
    {
        private readonly IStartGameConfig _startGameConfig;

        private double _featureBet;
        public double CurrentFeatureBet
        {
            get { return _featureBet; }
        }

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action<double> FeatureBetChanged = (a) => { };

        public ConstantsFeatureBetComponent(IStartGameConfig startGameConfig)
        {
            _startGameConfig = startGameConfig;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Set here, so CurrentFeatureBet is 0 until initialization.
            _featureBet = GetFeatureBetMultiplier();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotStateInitEvent slotStateInitEvent)
            {
                FeatureBetChanged(_featureBet);
                // Returns false without passing this event to the base handler.
                return false;
            }
            return base.HandleEvent(e);
        }

        private double GetFeatureBetMultiplier()
        {
            // Takes the first value of the FEATURE_BET trigger, or 0 when the trigger has no
            // values.
            return _startGameConfig.ConfigTriggers.ByTriggerType("FEATURE_BET").GetValues<double>().FirstOrDefault();
        }
    }
}
