/*
 * Immutable pair of a user message and a view context, both set once in the constructor.
 */
using SYDENOR.Common.UI;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.FtueReferralReward.API
{
    public class FtueReferralRewardContext : IFtueReferralRewardContext
    {
        public FtueReferralRewardContext(UserMessageModel message, IViewContext viewContext)
        {
            Message = message;
            ViewContext = viewContext;
        }

        public UserMessageModel Message { get; }
        public IViewContext ViewContext { get; }
    }
}
