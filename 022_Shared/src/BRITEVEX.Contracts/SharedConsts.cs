/*
 * Groups string keys for user services and sign-in providers under App.AppKeys. As const fields,
 * their values are copied into every assembly that references them. A changed value therefore
 * reaches those assemblies only after they are rebuilt.
 */
namespace BRITEVEX.Contracts
{
    public static class SharedConsts
    {
        public static class App
        {
            // values chosen: no file of the sources gives them
            public static class AppKeys
            {
                public const string UserServiceForAuth = "user_service";
                public const string UserServiceWithFullImplementation = "user_service_full_implementation";
                public const string Facebook = "facebook";
                public const string OneConnect = "one_connect";
                public const string Mailru = "mailru";
                public const string Odnoklassniki = "odnoklassniki";
                public const string Vkontakte = "vkontakte";
                public const string AppleSignIn = "applesignin";
            }
        }
    }
}
