/*
 * Event payload that pairs a top panel indication with the promotions view it concerns. Both are
 * set once in the constructor and exposed as readonly fields.
 */
using BRITEVEX.Promotions.Contracts.View;

namespace BRITEVEX.Promotions.Model
{
    public class TopPanelIndicationUpdateEventArg
    {
        public TopPanelIndicationUpdateEventArg(TopPanelIndication indication, IPromotionsView view)
        {
            Indication = indication;
            View = view;
        }

        public readonly TopPanelIndication Indication;
        public readonly IPromotionsView View;
    }
}
