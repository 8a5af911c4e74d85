/*
 * Maps tags to funnels, creating a plain funnel under key "funnel_id" for any tag not registered
 * beforehand. Register lets a tag use a LimitedFunnel or GuidFunnel. StartFunnel forces a new id,
 * and ApplyFunnel returns the funnel's key with its current id.
 */
using SYDENOR.Common.Utils;
using System.Collections.Generic;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class FunnelContext
    {
        public const string FunnelIdKey = "funnel_id";
        readonly TagObjectPool<Funnel> _funnels = new TagObjectPool<Funnel>(() => new Funnel(FunnelIdKey), 16);

        public void Register(string tag, Funnel funnel)
        {
            _funnels.Add(tag, funnel);
        }

        internal void StartFunnel(string tag)
        {
            _funnels.GetOrCreate(tag).Generate();
        }

        internal KeyValuePair<string, string> ApplyFunnel(string tag)
        {
            var funnel = _funnels.GetOrCreate(tag);
            return new KeyValuePair<string, string>(funnel.FunnelKey, funnel.Value());
        }
    }
}
