/*
 * Gives referral reward code the in-app message model and the view context it works with.
 */
using SYDENOR.Common.UI;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.FtueReferralReward.API {
    public interface IFtueReferralRewardContext {
        UserMessageModel Message { get; }
        IViewContext ViewContext { get; }
    }
}
