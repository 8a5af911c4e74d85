/*
 * Capability profile for the Standalone login mode, bound to SocialPlatform.Standalone. Only login
 * reminders to other social networks and Facebook connect are enabled. Every other flag is false,
 * including gifts, invites, sharing, profiles, permissions and deeplinks. Instances are created
 * only within this assembly, through the internal constructor.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public class StandaloneLoginMode : LoginMode
    {
        internal StandaloneLoginMode(int id) : base(id, SocialPlatform.Standalone)
        {
        }

        public override bool SupportsEmailReminders => false;
        public override bool SupportsCouponCollect => false;
        public override bool AllowsLoginRemindersToOtherSocialNetworks => true;
        public override bool SupportsFbConnect => true;
        public override bool SupportsFriendGifts => false;
        public override bool SupportsSendCoinsGift => false;
        public override bool SupportsFriendInvites => false;
        public override bool SupportsSharing => false;
        public override bool SupportsTournamania => false;
        public override bool HasSocialProfile => false;
        public override bool SocialProfileCanChange => false;
        public override bool RequiresPermissions => false;
        public override bool HandlesDeeplinks => false;
    }
}
