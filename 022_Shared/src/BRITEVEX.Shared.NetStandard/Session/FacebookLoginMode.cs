/*
 * Capability profile for the Facebook login mode on SocialPlatform.Facebook. It is the inverse of
 * the other modes shown: every flag is true except login reminders to other social networks and
 * Facebook connect, which are false. Instances can only be created inside this assembly, through
 * the internal constructor.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public class FacebookLoginMode : LoginMode
    {
        internal FacebookLoginMode(int id) : base(id, SocialPlatform.Facebook)
        {
        }

        public override bool SupportsEmailReminders => true;
        public override bool SupportsCouponCollect => true;
        public override bool AllowsLoginRemindersToOtherSocialNetworks => false;
        public override bool SupportsFbConnect => false;
        public override bool SupportsFriendGifts => true;
        public override bool SupportsSendCoinsGift => true;
        public override bool SupportsFriendInvites => true;
        public override bool SupportsSharing => true;
        public override bool SupportsTournamania => true;
        public override bool HasSocialProfile => true;
        public override bool SocialProfileCanChange => true;
        public override bool RequiresPermissions => true;
        public override bool HandlesDeeplinks => true;
    }
}
