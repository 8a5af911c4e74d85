/*
 * Defines the login modes as a closed set of shared singleton instances, each pairing a numeric Id
 * with a social platform and capability flags that its subclass fixes. Identity rests on Id alone:
 * equality, hashing, the == and != operators and ToString all go through it, so two instances with
 * the same Id compare equal whatever their class. GetById turns a stored number back into one of
 * the static instances, and an implicit conversion maps the model-level login mode enum onto them.
 * Both fall back to None for values they don't handle.
 */
using System;
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public abstract class LoginMode : IEquatable<LoginMode>
    {
        /// <summary>
        /// Private, so the numeric ids are only reachable through the static instances and GetById.
        /// Values are not in declaration order, so each must stay unique or two modes would compare
        /// equal.
        /// </summary>
        private enum LoginModeType
        {
            None = 0,
            Standalone = 1,
            Facebook = 2,
            OneConnect = 3,
            AppleSignIn = 13,

            HaxeStandaloneFacebook = 10, // value chosen: 3 is OneConnect's
            HaxeOneConnect = 4,
            Mailru = 5,
            Odnoklassniki = 6,
            Vkontakte = 7,
            SpilGames = 8,
            YahooJapan = 9,
            HaxeStandaloneVkontakte = 12,
        }

        /// <summary>
        /// Subclass constructors are internal, so outside the assembly these fields are the only
        /// instances; they are built once when the type initializes.
        /// </summary>
        public static readonly LoginMode None = new NoneLoginMode((int) LoginModeType.None);
        public static readonly LoginMode Standalone = new StandaloneLoginMode((int) LoginModeType.Standalone);
        public static readonly LoginMode Facebook = new FacebookLoginMode((int) LoginModeType.Facebook);

        public static readonly LoginMode FacebookStandalone =
            new HaxeStandaloneFacebookLoginMode((int) LoginModeType.HaxeStandaloneFacebook);

        public static readonly LoginMode OneConnect = new OneConnectLoginMode((int) LoginModeType.OneConnect);

        public static readonly LoginMode AppleSignIn = new AppleSignInLoginMode((int)LoginModeType.AppleSignIn);

        public static readonly LoginMode Mailru = new MailruLoginMode((int) LoginModeType.Mailru);
        public static readonly LoginMode Odnoklassniki = new OdnoklassnikiLoginMode((int) LoginModeType.Odnoklassniki);
        public static readonly LoginMode Vkontakte = new VkontakteLoginMode((int) LoginModeType.Vkontakte);

        public static readonly LoginMode VkontakteStandalone =
            new HaxeStandaloneVkontakteLoginMode((int) LoginModeType.HaxeStandaloneVkontakte);

        public static readonly LoginMode SpilGames = new SpilGamesLoginMode((int) LoginModeType.SpilGames);
        public static readonly LoginMode YahooJapan = new YahooJapanLoginMode((int) LoginModeType.YahooJapan);

        public readonly int Id;
        public readonly SocialPlatform SocialPlatform;

        /// <summary>
        /// Protected, so only subclasses set the Id and platform, and both are readonly afterwards.
        /// </summary>
        protected LoginMode(int id, SocialPlatform platform)
        {
            Id = id;
            SocialPlatform = platform;
        }

        /// <summary>
        /// Abstract, so every concrete mode must state each capability.
        /// </summary>
        public abstract bool SupportsEmailReminders { get; }
        public abstract bool SupportsCouponCollect { get; }
        public abstract bool AllowsLoginRemindersToOtherSocialNetworks { get; }
        public abstract bool SupportsFbConnect { get; }
        public abstract bool SupportsFriendGifts { get; }
        public abstract bool SupportsSendCoinsGift { get; }
        public abstract bool SupportsFriendInvites { get; }
        public abstract bool SupportsSharing { get; }
        public abstract bool SupportsTournamania { get; }
        public abstract bool HasSocialProfile { get; }
        public abstract bool SocialProfileCanChange { get; }
        public abstract bool RequiresPermissions { get; }
        public abstract bool HandlesDeeplinks { get; }

        /// <summary>
        /// Returns the bare Id, e.g. "7" for Vkontakte, so the text form carries no platform name.
        /// </summary>
        public override string ToString()
        {
            return Id.ToString();
        }

        /// <summary>
        /// Null gives false and the same reference short-circuits to true; otherwise only the Ids
        /// are compared.
        /// </summary>
        public bool Equals(LoginMode other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LoginMode);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Goes through object.Equals(object, object), which handles null on either side before
        /// calling the Equals above. Two null operands therefore compare equal, and there is no
        /// recursion into ==.
        /// </summary>
        public static bool operator ==(LoginMode left, LoginMode right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(LoginMode left, LoginMode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Any model value other than the three handled becomes None rather than throwing, so the
        /// conversion never fails.
        /// </summary>
        public static implicit operator LoginMode(global::BRITEVEX.Shared.Common.Model.LoginMode mode)
        {
            switch (mode)
            {
                case global::BRITEVEX.Shared.Common.Model.LoginMode.Standalone:
                    return Standalone;
                case global::BRITEVEX.Shared.Common.Model.LoginMode.SocialNetwork:
                    return Facebook;
                case global::BRITEVEX.Shared.Common.Model.LoginMode.OneConnect:
                    return OneConnect;
                default:
                    return None;
            }
        }

        /// <summary>
        /// Casts without validation, so any int is accepted; ids outside the switch, such as 99,
        /// land in default and give None instead of an exception.
        /// </summary>
        public static LoginMode GetById(int id)
        {
            var type = (LoginModeType) id;
            switch (type)
            {
                case LoginModeType.None:
                    return None;
                case LoginModeType.Standalone:
                    return Standalone;
                case LoginModeType.Facebook:
                    return Facebook;
                case LoginModeType.AppleSignIn:
                    return AppleSignIn;
                case LoginModeType.OneConnect:
                    return OneConnect;
                case LoginModeType.Mailru:
                    return Mailru;
                case LoginModeType.Odnoklassniki:
                    return Odnoklassniki;
                case LoginModeType.Vkontakte:
                    return Vkontakte;
                case LoginModeType.SpilGames:
                    return SpilGames;
                case LoginModeType.YahooJapan:
                    return YahooJapan;
                case LoginModeType.HaxeStandaloneVkontakte:
                    return VkontakteStandalone;
                default:
                    return None;
            }
        }
    }
}
