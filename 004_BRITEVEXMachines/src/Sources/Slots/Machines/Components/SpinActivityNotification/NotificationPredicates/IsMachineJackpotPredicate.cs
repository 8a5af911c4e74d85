/*
 * Decides whether a spin response contains a machine jackpot by trying four independent checks
 * over the response's FeaturesTrigger array, each covering a different message layout, and returns
 * true at the first one that matches. Every check returns false when FeaturesTrigger is null. Two
 * checks share GetWinCheckpoints, which finds CHECKPOINT triggers whose ids appear, at a given
 * coordinate, among the checkpoint values of USER-targeted PROGRESSIVE_FEATURE triggers. The
 * multi-jackpot check repeats that lookup for every coordinate from 1 up to each progressive's
 * delta.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Utils;
    using CustomEventsHandling;
    using GameNRE.Model;
    using Networking.Model;
    using NotificationPredicates.Contract;

    public class IsMachineJackpotPredicate : ISpinActivityEvaluatorPredicate
    {
        public bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto)
        {
            // The || operators short-circuit, so later checks, including the per-progressive loop,
            // run only when the earlier ones find nothing.
            return CheckMachineJackpotFromFeatureMessages(currentResponse) ||
                   CheckMachineJackpotFromOldFeatureMessages(currentResponse) ||
                   CheckMachineJackpotFromObsoleteJackpotFeatureMessages(currentResponse) ||
                   CheckMachineJackpotFromMultiJackpotFeatureMessages(currentResponse);
        }

        private static bool CheckMachineJackpotFromFeatureMessages(SpinResponseEx response)
        {
            if (response.FeaturesTrigger == null)
            {
                return false;
            }

            // True as soon as any JackpotWon trigger has at least one value. Any stops after the
            // first element, so only that value goes through Convert.ToInt32.
            return response.FeaturesTrigger
                           .ByWinType(FeaturesType.JackpotWon)
                           .SelectMany(f => f.Values)
                           .Select(System.Convert.ToInt32)
                           .Any();
        }

        private static bool CheckMachineJackpotFromOldFeatureMessages(SpinResponseEx response)
        {
            if (response.FeaturesTrigger == null)
            {
                return false;
            }

            // Both old layouts are computed before they are combined, so the second runs even when
            // the first has already matched.
            var checkMachineJackpotFromOldFancyCats370FeatureMessages = CheckMachineJackpotFromOldFancyCats370FeatureMessages(response);
            var checkMachineJackpotFromOldCommonFeatureMessages = CheckMachineJackpotFromOldCommonFeatureMessages(response);

            return checkMachineJackpotFromOldFancyCats370FeatureMessages || checkMachineJackpotFromOldCommonFeatureMessages;
        }

        private static bool CheckMachineJackpotFromObsoleteJackpotFeatureMessages(SpinResponseEx response)
        {
            if (response.FeaturesTrigger == null)
            {
                return false;
            }

            // Looks at coordinate 1 only, the single-jackpot form of the checkpoint lookup.
            return GetWinCheckpoints(response.FeaturesTrigger, 1).Any();
        }

        private static bool CheckMachineJackpotFromMultiJackpotFeatureMessages(
            SpinResponseEx response)
        {
            if (response.FeaturesTrigger == null)
            {
                return false;
            }

            // Distinct ids of the progressive features named by PROGRESSIVE_FEATURE triggers.
            // Duplicates would only repeat the same loop.
            var jackpots = response
                           .FeaturesTrigger
                           .Where(trigger => trigger.TargetType == "PROGRESSIVE_FEATURE")
                           .Select(p => p.TargetId)
                           .Distinct();

            foreach (var jackpot in jackpots)
            {
                // The progress delta gives the range of coordinates to test, and a delta of 0 or
                // less skips the inner loop. For a delta of 3, coordinates 1, 2 and 3 are checked
                // in turn.
                var jackpotTimes = response.Progressive.GetProgressDelta(jackpot);

                for (var currentTime = 1; currentTime <= jackpotTimes; currentTime++)
                {
                    if (GetWinCheckpoints(response.FeaturesTrigger, currentTime).Any())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool CheckMachineJackpotFromOldCommonFeatureMessages(SpinResponseEx response)
        {
            // Takes USER triggers of win type JackpotForNeighbors and passes them through
            // GetFeatureTriggerWhereWinTypeIsTriggerTypeOld with the full array and the default
            // converter. It then matches any result whose TriggerType is PROGRESSIVE_FEATURE.
            return response.FeaturesTrigger
                           .AsEnumerable()
                           .ByTargetType("USER")
                           .ByWinType(FeaturesType.JackpotForNeighbors)
                           .GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(response.FeaturesTrigger, FeatureTypeConverter.DefaultFeatureTypeConverter)
                           .Any(trigger => trigger.TriggerType == "PROGRESSIVE_FEATURE");
        }

        private static bool CheckMachineJackpotFromOldFancyCats370FeatureMessages(SpinResponseEx response)
        {
            // Same pipeline as the common check, but it starts from USER triggers of win type
            // NoMatchWinCoordinates.
            return response.FeaturesTrigger
                           .AsEnumerable()
                           .ByTargetType("USER")
                           .ByWinType(FeaturesType.NoMatchWinCoordinates)
                           .GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(response.FeaturesTrigger, FeatureTypeConverter.DefaultFeatureTypeConverter)
                           .Any(trigger => trigger.TriggerType == "PROGRESSIVE_FEATURE");
        }

        private static IEnumerable<NreFeaturesTrigger> GetWinCheckpoints(NreFeaturesTrigger[] features,
            int            coordinate)
        {
            // Starts empty, so having no checkpoint ids gives an empty result without running the
            // CHECKPOINT filter.
            IEnumerable<NreFeaturesTrigger> winCheckpoints = Array<NreFeaturesTrigger>.Empty;
            var winCheckPointIds = features
                                   .Where(trigger => trigger.TriggerType == "PROGRESSIVE_FEATURE")
                                   .ByTargetType("USER")
                                   .GetCheckpointValues()
                                   .Where(ch => ch.coordinate == coordinate)
                                   .Select(ch => ch.id)
                                   .ToArray();

            if (winCheckPointIds.Any())
            {
                winCheckpoints = features.ByTriggerType("CHECKPOINT").ByTriggerIds(winCheckPointIds);
            }

            return winCheckpoints;
        }
    }
}
