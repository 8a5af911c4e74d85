namespace BRITEVEX.Shared.Common.Model
{
    // The social network of this generation is Facebook: its login has a social profile, and the player may switch it
    // (as Contracts.Session's FacebookLoginMode says); a standalone login has none.
    public static class LoginModeExtensions
    {
        extension(LoginMode mode)
        {
            public bool HasSocialProfile => mode == LoginMode.SocialNetwork;

            public bool SocialProfileCanChange => mode == LoginMode.SocialNetwork;
        }
    }
}
