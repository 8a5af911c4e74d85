/*
 * Fixed capability profile for a login mode on the Facebook platform; each flag returns a
 * constant, so nothing here depends on runtime state. Email reminders, coupon collection, sharing,
 * permissions and deeplinks are on, and the social profile may change. Gifting, invites, FB
 * connect, tournaments and reminders to other networks are off.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public class HaxeStandaloneFacebookLoginMode : LoginMode
    {
        /// <summary>
        /// Internal, so only code in this assembly can create one; LoginMode builds the shared
        /// FacebookStandalone instance here with id 10.
        /// </summary>
        internal HaxeStandaloneFacebookLoginMode(int id)
            : base(id, SocialPlatform.Facebook)
        {
        }

        public override bool SupportsEmailReminders
        {
            get { return true; }
        }

        public override bool SupportsCouponCollect
        {
            get { return true; }
        }

        public override bool AllowsLoginRemindersToOtherSocialNetworks
        {
            get { return false; }
        }

        public override bool SupportsFbConnect
        {
            get { return false; }
        }

        public override bool SupportsFriendGifts
        {
            get { return false; }
        }

        public override bool SupportsSendCoinsGift
        {
            get { return false; }
        }

        public override bool SupportsFriendInvites
        {
            get { return false; }
        }

        public override bool SupportsSharing
        {
            get { return true; }
        }

        public override bool SupportsTournamania
        {
            get { return false; }
        }

        public override bool HasSocialProfile
        {
            get { return true; }
        }

        public override bool SocialProfileCanChange
        {
            get { return true; }
        }

        public override bool RequiresPermissions
        {
            get { return true; }
        }

        public override bool HandlesDeeplinks
        {
            get { return true; }
        }
    }
}
