/*
 * Mutable holder that pairs a profile page type with a view context.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.PlayerProfile.API
{
    public class PlayerProfileContext
    {
        public PlayerProfilePageType PageType;
        public IViewContext ViewContext;
    }
}
