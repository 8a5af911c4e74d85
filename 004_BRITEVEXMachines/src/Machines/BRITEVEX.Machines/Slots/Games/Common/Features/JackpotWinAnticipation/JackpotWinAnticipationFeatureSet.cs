/*
 * Assembles the jackpot win anticipation feature from a detector, data builder, action source and
 * resource monitor, giving each the settings it uses. The detector combines start-slot,
 * delay-win-type trigger and coins-grab respin-end detectors, and fires when any of them returns
 * true. Those are the three cases the data builder reacts to. The same id-to-resource map feeds
 * both the action source and the resource monitor. Both index it by jackpot id, so every id the
 * data builder can produce needs an entry.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationFeatureSet : FeatureSetBase
    {
        protected readonly int MaxJackpotRestoringItems;
        protected readonly int MinorJackpotId;
        protected readonly int GrandJackpotId;
        protected readonly FeaturesType DelayFeatureType;

        private readonly Dictionary<int, string> _resourceInfos;
        private readonly Dictionary<int, PersonalJackpotKeysDto> _config;

        public override string Id
        {
            get { return @"JackpotWinAnticipationFeature"; }
        }

        public JackpotWinAnticipationFeatureSet(
            Dictionary<int, string> resourceInfos,
            int maxJackpotRestoringItems,
            int minorJackpotId,
            int grandJackpotId,
            FeaturesType delayFeatureType,
            Dictionary<int, PersonalJackpotKeysDto> config = null)
        {
            // A null or empty map is rejected here, at construction, instead of failing later
            // during a lookup.
            if (resourceInfos == null || resourceInfos.Count == 0)
            {
                throw new Exception(@"ResourceInfos can't be Null or Empty");
            }

            _resourceInfos = resourceInfos;
            MaxJackpotRestoringItems = maxJackpotRestoringItems;
            MinorJackpotId = minorJackpotId;
            GrandJackpotId = grandJackpotId;
            DelayFeatureType = delayFeatureType;
            // Config is optional. When it is null, the data builder parses jackpot type strings
            // without removing a prefix.
            _config = config;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            var detectors = new FeatureDetectorBase[]
            {
                new StartSlotFeatureDetector(), 
                new FeatureTriggerByWinTypeDetector(DelayFeatureType),
                new CoinsGrabEndRespinFeatureDetector(new FeatureRespinDetectorCommandFactory())
            };

            return new CompositeFeatureDetector(detectors, ConditionMode.AnyReturnsTrue);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new JackpotWinAnticipationDataBuilder(MaxJackpotRestoringItems, MinorJackpotId, GrandJackpotId, DelayFeatureType, _config);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            // Fixed name of the scene container that positioned animations are attached to.
            return new JackpotWinAnticipationActionSource(_resourceInfos, @"anticipators_holder");
        }
 
        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new JackpotWinAnticipationResourceMonitor(_resourceInfos);
        }
    }
}
