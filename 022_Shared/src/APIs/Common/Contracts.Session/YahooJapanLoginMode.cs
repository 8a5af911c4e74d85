using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    /// <summary>
    /// Fixed capability profile for a login mode on the YahooJapan platform, with each flag a
    /// constant. Friend gifts, coin gifts and tournaments are on, and the social profile exists but
    /// cannot change. Reminders, coupons, invites, sharing, permissions and deeplink handling are
    /// off.
    /// </summary>
    public class YahooJapanLoginMode : LoginMode
    {
        /// <summary>
        /// Internal, so only the assembly creates it; LoginMode builds the shared YahooJapan
        /// instance with id 9, which GetById(9) returns.
        /// </summary>
        internal YahooJapanLoginMode(int id)
            : base(id, SocialPlatform.YahooJapan)
        {
        }

        public override bool SupportsEmailReminders
        {
            get { return false; }
        }

        public override bool SupportsCouponCollect
        {
            get { return false; }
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
            get { return true; }
        }

        public override bool SupportsSendCoinsGift
        {
            get { return true; }
        }

        public override bool SupportsFriendInvites
        {
            get { return false; }
        }

        public override bool SupportsSharing
        {
            get { return false; }
        }

        public override bool SupportsTournamania
        {
            get { return true; }
        }

        public override bool HasSocialProfile
        {
            get { return true; }
        }

        public override bool SocialProfileCanChange
        {
            get { return false; }
        }

        public override bool RequiresPermissions
        {
            get { return false; }
        }

        public override bool HandlesDeeplinks
        {
            get { return false; }
        }
    }
}
