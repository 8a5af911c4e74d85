/*
 * Three upper-case string constants naming registration states: two new-user kinds and an existing
 * user.
 */
namespace BRITEVEX.Shared.TotalRewardsSocial.Service
{
    public static class RegistrationStates
    {
        public const string NewRenvatraUser = "NEW_RENVATRA_USER";
        public const string NewTelraniaUser = "NEW_TELRANIA_USER";
        public const string ExistingUser = "EXISTING_USER";
    }
}
