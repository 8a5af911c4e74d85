/*
 * Derives capability flags and a social platform from a login mode. It also converts contract
 * login modes to the model enum and forwards converted values to observers. The extension block
 * makes the flags read as properties on LoginMode.
 */
namespace BRITEVEX.Shared.Common.Model
{
    public static class LoginModeExtensions
    {
        extension(LoginMode mode)
        {
            public bool HasSocialProfile => mode == LoginMode.SocialNetwork;

            public bool SocialProfileCanChange => mode == LoginMode.SocialNetwork;

            public bool RequiresPermissions => mode == LoginMode.SocialNetwork;

            public bool SupportsCouponCollect => mode == LoginMode.SocialNetwork;

            // The only flag that is true for every mode except SocialNetwork.
            public bool SupportsFbConnect => mode != LoginMode.SocialNetwork;

            // SocialNetwork maps to Facebook, and Standalone and OneConnect map to their
            // namesakes. Anything else, None included, maps to NotChosenYet.
            public SYDENOR.Common.Env.SocialPlatform SocialPlatform => mode == LoginMode.SocialNetwork
                ? SYDENOR.Common.Env.SocialPlatform.Facebook
                : mode == LoginMode.Standalone
                    ? SYDENOR.Common.Env.SocialPlatform.Standalone
                    : mode == LoginMode.OneConnect
                        ? SYDENOR.Common.Env.SocialPlatform.OneConnect
                        : SYDENOR.Common.Env.SocialPlatform.NotChosenYet;
        }

        public static LoginMode ToModelLoginMode(this global::BRITEVEX.Contracts.Session.LoginMode loginMode)
        {
            // Null and None become None. Any contract value other than Standalone or OneConnect
            // falls through to SocialNetwork.
            return loginMode == null || loginMode == global::BRITEVEX.Contracts.Session.LoginMode.None
                ? LoginMode.None
                : loginMode == global::BRITEVEX.Contracts.Session.LoginMode.Standalone ? LoginMode.Standalone
                : loginMode == global::BRITEVEX.Contracts.Session.LoginMode.OneConnect ? LoginMode.OneConnect : LoginMode.SocialNetwork;
        }

        /// <summary>
        /// The value is converted before forwarding, so observers only receive model login modes.
        /// </summary>
        public static void Raise(this System.IObserver<LoginMode> observer, global::BRITEVEX.Contracts.Session.LoginMode loginMode)
        {
            observer.OnNext(loginMode.ToModelLoginMode());
        }
    }
}
