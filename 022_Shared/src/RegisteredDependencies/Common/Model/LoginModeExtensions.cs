namespace BRITEVEX.Shared.Common.Model
{
    // The social network of this generation is Facebook (callers of later versions name it Facebook, FB or Social): its login
    // has a social profile, and the player may switch it (as Contracts.Session's FacebookLoginMode says); a standalone
    // login has none. Named here rather than as enum aliases, so LoginMode.ToString (sent as #login_mode) keeps its names.
    public static class LoginModeExtensions
    {
        extension(LoginMode mode)
        {
            public static LoginMode Facebook => LoginMode.SocialNetwork;

            public static LoginMode FB => LoginMode.SocialNetwork;

            public static LoginMode Social => LoginMode.SocialNetwork;

            // AboutPopupController's name for the social login (its support link then carries the profile).
            public static LoginMode FullMode => LoginMode.SocialNetwork;

            // The player's own account without a social profile, as the top panel's promotion controller names it.
            // value chosen: no file of the first commit gives it
            public static LoginMode UserAccount => LoginMode.Standalone;

            // The player without Facebook whom the arena's BottomPanelPromotionController reminds to connect it (its
            // Game Center login has no Facebook profile either).
            public static LoginMode GameCenter => LoginMode.Standalone;

            // The gifts popup's names: a player registered by the social network (collect all, friends permission), and the
            // standalone player.
            public static LoginMode Registered => LoginMode.SocialNetwork;

            public static LoginMode StandAlone => LoginMode.Standalone;

            public bool HasSocialProfile => mode == LoginMode.SocialNetwork;

            public bool SocialProfileCanChange => mode == LoginMode.SocialNetwork;

            // Only the social login asks the network for permissions (friends, email, publishing), as Contracts.Session's
            // FacebookLoginMode says.
            public bool RequiresPermissions => mode == LoginMode.SocialNetwork;

            // As Contracts.Session's login modes say: only a Facebook player collects coupons; the others (none,
            // standalone) may connect Facebook.
            public bool SupportsCouponCollect => mode == LoginMode.SocialNetwork;

            public bool SupportsFbConnect => mode != LoginMode.SocialNetwork;

            // The network the player signed in with (as Contracts.Session's LoginMode carries it): the social login is
            // Facebook's, a standalone login is standalone, and a player not logged in yet has chosen none.
            public SYDENOR.Common.Env.SocialPlatform SocialPlatform => mode == LoginMode.SocialNetwork
                ? SYDENOR.Common.Env.SocialPlatform.Facebook
                : mode == LoginMode.Standalone
                    ? SYDENOR.Common.Env.SocialPlatform.Standalone
                    : mode == LoginMode.OneConnect
                        ? SYDENOR.Common.Env.SocialPlatform.OneConnect
                        : SYDENOR.Common.Env.SocialPlatform.NotChosenYet;
        }

        // The session contracts' login mode in this generation's: no login, the guest, OneConnect, or a social network.
        public static LoginMode ToModelLoginMode(this global::BRITEVEX.Contracts.Session.LoginMode loginMode)
        {
            return loginMode == null || loginMode == global::BRITEVEX.Contracts.Session.LoginMode.None
                ? LoginMode.None
                : loginMode == global::BRITEVEX.Contracts.Session.LoginMode.Standalone ? LoginMode.Standalone
                : loginMode == global::BRITEVEX.Contracts.Session.LoginMode.OneConnect ? LoginMode.OneConnect : LoginMode.SocialNetwork;
        }

        // A later version's login mode raised on this generation's login mode events (SessionEventAggregator.UserRegistered,
        // as FacebookLoginController raises it): the subject gets it in these terms.
        public static void Raise(this System.IObserver<LoginMode> observer, global::BRITEVEX.Contracts.Session.LoginMode loginMode)
        {
            observer.OnNext(loginMode.ToModelLoginMode());
        }
    }
}
