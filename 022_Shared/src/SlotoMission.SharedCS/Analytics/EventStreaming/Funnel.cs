/*
 * Supplies funnel ids that tie related events together. The base funnel creates its id from the
 * current UTC time on first use and keeps it until Generate is called again. LimitedFunnel
 * regenerates after a count of reuses, and GuidFunnel uses a new GUID instead of the time.
 */
using Evtero.Ext;
using System;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class Funnel
    {
        protected volatile string Id;
        public readonly string FunnelKey;

        public Funnel(string key)
        {
            FunnelKey = key;
        }

        public virtual string Value()
        {
            return Id ?? Generate();
        }

        public virtual string Generate()
        {
            return Id = DateTime.UtcNow.ToUnixTime().ToString();
        }
    }

    public class LimitedFunnel : Funnel
    {
        private readonly uint _limit;
        private uint _count = 0;

        public LimitedFunnel(string key, uint limit) : base(key)
        {
            _limit = limit;
        }

        public override string Value()
        {
            // Trace with limit 2: a new id is returned by Generate, then reused on three calls
            // (count 0→1, 1→2, 2→3), and the next call sees 3 > 2 and regenerates.
            if (Id == null || _count++ > _limit)
                return Generate();
            return Id;
        }

        public override string Generate()
        {
            _count = 0;
            return base.Generate();
        }
    }

    public class GuidFunnel : Funnel
    {
        public GuidFunnel(string key) : base(key)
        { }

        public override string Generate()
        {
            return Id = Guid.NewGuid().ToString();
        }
    }
}
