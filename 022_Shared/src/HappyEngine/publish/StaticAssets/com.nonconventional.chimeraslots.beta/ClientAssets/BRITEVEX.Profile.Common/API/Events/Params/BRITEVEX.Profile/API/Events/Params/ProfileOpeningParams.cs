/*
 * Bundles the view context and opening condition used to open a profile; both fields stay publicly
 * assignable after construction.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Profile.API.Events.Params
{
    public class ProfileOpeningParams
    {
        public IViewContext ViewContext;
        public ProfileOpeningCondition OpeningCondition;

        public ProfileOpeningParams(IViewContext viewContext, ProfileOpeningCondition  openingCondition)
        {
            ViewContext = viewContext;
            OpeningCondition = openingCondition;
        }
    }
}
