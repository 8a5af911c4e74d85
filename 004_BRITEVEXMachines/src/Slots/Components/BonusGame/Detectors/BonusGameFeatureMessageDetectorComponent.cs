/*
 * Turns bonus-game triggers in a spin response into BonusGameDetected notifications. The concrete
 * component listens for the "MakeRequestExitedEvent" slot event and hands that event's response to
 * the base class. The base class collects external game infos from progressive-jackpot and
 * external-game triggers, orders them with the current sorter and raises one event per bonus in
 * that order. The sorter starts as the pass-through default, and InitData lets the config builder
 * replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BonusGame.Api.Model.Dto;
using Core.Controllers.Infra.Events;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter.Contract;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors
{
    public class BonusGameFeatureMessageDetectorComponent : BonusGameFeatureMessageDetectorComponentBase
    {
        protected override bool HandleEvent(IEvent e)
        {
            var slotStateBaseEvent = e as SlotStateBaseEvent;
            if (slotStateBaseEvent != null && slotStateBaseEvent.Id == "MakeRequestExitedEvent")
            {
                OnMakeRequestOnParamedExited(slotStateBaseEvent.CurrentResponse);
                // Returns false without passing this event on to the base handler.
                return false;
            }

            return base.HandleEvent(e);
        }

        private void OnMakeRequestOnParamedExited(SpinResponseEx currentResponse)
        {
            DetectBonusGameIfAvailable(currentResponse);
        }
    }

    public class BonusGameFeatureMessageDetectorComponentBase : SlotComponentBase, IBonusGameDetector
    {
        /// <summary>
        /// Starting with an empty handler lets Invoke run when there are no subscribers.
        /// </summary>
        public event Action<BonusGameData> BonusGameDetected = a => { };

        private IBonusGameListSorter _sorter;

        public BonusGameFeatureMessageDetectorComponentBase()
        {
            _sorter = new BonusGameDefaultSorter();
        }

        public IBonusGameListSorter Sorter { set { _sorter = value; } }

        protected void DetectBonusGameIfAvailable(SpinResponseEx currentResponse)
        {
            // Triggers with null or empty Values are skipped, and OfType drops any value that is
            // not an NreExternalGameInfo.
            var bonusList = currentResponse.FeaturesTrigger
                .Where(item => (item.WinType == FeaturesType.PROGRESSIVE_JACKPOT ||
                               item.WinType == FeaturesType.EXTERNAL_GAME) && item.Values != null && item.Values.Length > 0)
                .SelectMany(trigger => trigger.Values).OfType<NreExternalGameInfo>().ToList();

            bonusList = _sorter.Sort(bonusList);

            foreach (var bonus in bonusList)
            {
                // Each detected bonus carries its game uid and type, 0 and no launch mode.
                BonusGameDetected.Invoke(new BonusGameData(bonus.gameUid, 0, bonus.gameType,
                    BonusLaunchModes.None));
            }
        }

        public override void InitData(Dictionary<string, object> data)
        {
            var bonusMessageDetectorConfigBuilder = new ConfigBuilder.BonusGameFeatureMessageDetectorConfigBuilder();
            bonusMessageDetectorConfigBuilder.ApplyConfig(data, this);
        }
    }
}
