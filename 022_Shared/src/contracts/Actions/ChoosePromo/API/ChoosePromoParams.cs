/*
 * Input for a choose-promo poll: poll ID, background stream, source type and ID, and a source
 * trigger that defaults to Straight.
 */
using System.IO;

namespace BRITEVEX.ChoosePromo.API
{
    public class ChoosePromoParams
    {
        public string PollId;

        public Stream BackgroundStream;

        public ChoosePromoSourceType SourceType;
        public long SourceId;
        public ChoosePromoSourceTrigger SourceTrigger = ChoosePromoSourceTrigger.Straight;
    }
}
