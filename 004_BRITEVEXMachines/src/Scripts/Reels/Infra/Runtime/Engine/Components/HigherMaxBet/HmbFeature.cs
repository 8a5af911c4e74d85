/*
 * Turns the server's feature list into an HmbFeature flag. HmbFeatureEventTrigger looks for
 * features of type BET or MULTIPLIER that have groups. The first such feature creates a result
 * with the flag off. A feature whose only group is BALANCE_FILTERED turns the flag on and stops
 * the scan. With a null list or no matching feature the result is null, and the fake trigger
 * returns null for every input.
 */
using System.Collections.Generic;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbFeature
    {
        /// <summary>
        /// The trigger sets this to true once a qualifying feature is found.
        /// </summary>
        public bool HmbEnabled;

        public HmbFeature(bool value)
        {
            HmbEnabled = value;
        }
    }

    public class HmbFeatureEventTrigger : AbstractEventTrigger<IReadOnlyCollection<NreGameFeature>, HmbFeature>
    {
        private const string HmbKey = "BALANCE_FILTERED";
        private static readonly string[] Types = {
            "BET",
            "MULTIPLIER"
        };

        private static bool IsSourceExist(NreGameFeature source)
        {
            // Only BET and MULTIPLIER types count. The non-null groups check matters because
            // IsHmbExist reads groups.Length and groups[0].
            return (source.type.Equals(Types[0]) || source.type.Equals(Types[1])) && source.groups != null;
        }
        
        private static bool IsHmbExist(NreGameFeature source)
        {
            // The group list must hold exactly one entry. For example, BALANCE_FILTERED together
            // with any other group does not enable the flag.
            return source.groups.Length == 1 && source.groups[0].Equals(HmbKey);
        }

        protected override HmbFeature Convert(IReadOnlyCollection<NreGameFeature> source)
        {
            // Null means no BET or MULTIPLIER feature was found, which differs from a found
            // feature with the flag off.
            HmbFeature result = null;

            if (source != null)
            {
                foreach (var nreEvent in source)
                {
                    if (IsSourceExist(nreEvent))
                    {
                        if (result == null)
                        {
                            result = new HmbFeature(false);
                        }

                        if (IsHmbExist(nreEvent))
                        {
                            result.HmbEnabled = true;
                            // Once enabled the flag cannot change back, so the rest of the list is
                            // skipped.
                            break;
                        }
                    }
                }
            }

            return result;
        }
    }
    
    public class FakeHmbFeatureEventTrigger : AbstractEventTrigger<IReadOnlyCollection<NreGameFeature>, HmbFeature>
    {
    
        /// <summary>
        /// Returns null for any input, the same result as finding no relevant feature.
        /// </summary>
        protected override HmbFeature Convert(IReadOnlyCollection<NreGameFeature> source)
        {
            return null;
        }

    }
}
