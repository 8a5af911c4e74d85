/*
 * Base class for deep-link parameter mappers. It turns a link's query string into a dictionary and
 * publishes it on the root event aggregator's DataReceived stream. It also builds the tracking
 * parameters for a deep-link target. Subclasses must implement Dispose.
 */
using System;
using Core.Http;
using System.Collections.Generic;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Shared.Common
{
    public abstract class ParamsMapperBase : IDisposable
    {
        protected readonly RootEventAggregator RootEventAggregator;
        
        protected ParamsMapperBase(RootEventAggregator rootEventAggregator)
        {
            this.RootEventAggregator = rootEventAggregator;
        }

        protected void HandleLink(string link)
        {
            var dict = UriUtil.ParseQueryString(link);
            TryRaiseDataReceivedEvent(dict);
        }

        /// <summary>
        /// An empty dictionary, such as the one from a link with no query parameters, publishes
        /// nothing and returns false. Any non-empty dictionary is pushed to subscribers and returns
        /// true.
        /// </summary>
        protected bool TryRaiseDataReceivedEvent(Dictionary<string, string> dict)
        {
            if (dict.Count > 0)
            {
                RootEventAggregator.DataReceived.OnNext(dict);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does no mapping of its own: it packs the target, parameters and link into a new
        /// DeeplinkTrackingParams.
        /// </summary>
        public DeeplinkTrackingParams Map(DeeplinkTargetType target, Dictionary<string, string> parameters, string link)
        {
            return new DeeplinkTrackingParams(target, parameters, link);
        }

        public abstract void Dispose();
    }
}
