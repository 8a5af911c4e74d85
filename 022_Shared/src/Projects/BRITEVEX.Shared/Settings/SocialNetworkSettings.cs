/*
 * Exposes the social network profile as settings read from the application settings provider under
 * keys starting with "SocialNetwork.". Update copies the id and names from a SocialNetworkUser and
 * clears the associated user id whenever the incoming id differs from the stored one, so an
 * association is not kept across accounts; IsAssociatedUser compares a user id with that stored
 * association.
 */
using JetBrains.Annotations;
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Session;
using SocialNetwork.Features;

namespace BRITEVEX.Social.Settings
{
    public class SocialNetworkSettings : ISocialNetworkSettings
    {
        public SettingProperty<string> Id { get; }
        public SettingProperty<string> AssociatedUserId { get; }

        public SettingProperty<string> FirstName { get; }
        public SettingProperty<string> LastName { get; }

        public SettingProperty<bool> PendingLogin { get; }
        public SettingProperty<int> PendingLoginMode { get; }

        public SocialNetworkSettings( ApplicationSettingsProvider provider )
        {
            // The defaults given here are an empty string for text, false for PendingLogin and
            // LoginMode.None's id for PendingLoginMode.
            Id = provider.GetProperty<string>( Setting.Id, string.Empty );
            AssociatedUserId = provider.GetProperty<string>( Setting.AssociatedUserId, string.Empty );
            FirstName = provider.GetProperty<string>( Setting.FirstName, string.Empty );
            LastName = provider.GetProperty<string>( Setting.LastName, string.Empty );
            PendingLogin = provider.GetProperty<bool>( Setting.PendingLogin, false );
            PendingLoginMode = provider.GetProperty<int>( Setting.PendingLoginMode, LoginMode.None.Id );
        }

        /// <summary>
        /// Trimming removes the joining space when a name part is empty, e.g. "Ann" and "" give
        /// "Ann" rather than "Ann ".
        /// </summary>
        public string FullName => (FirstName.Value + " " + LastName.Value).Trim();

        public bool HasAssociatedUserId => !string.IsNullOrWhiteSpace( AssociatedUserId.Value );

        public void Update( SocialNetworkUser socialNetwork )
        {
            // A null user leaves every setting untouched.
            if( socialNetwork == null )
            {
                return;
            }

            // Compared before Id is overwritten: stored "a" with incoming "b" clears the
            // association, while an unchanged id keeps it.
            if( Id.Value != socialNetwork.Id )
            {
                AssociatedUserId.Value = string.Empty;
            }

            Id.Value = socialNetwork.Id;
            FirstName.Value = socialNetwork.FirstName;
            LastName.Value = socialNetwork.LastName;
        }

        public bool IsAssociatedUser( string userId )
        {
            if( !HasAssociatedUserId )
            {
                return false;
            }

            if( string.IsNullOrWhiteSpace( userId ) )
            {
                return false;
            }

            return AssociatedUserId.Value == userId;
        }

        internal static class Setting
        {
            public const string Prefix = "SocialNetwork.";
            public const string Id = Prefix + "Id";
            public const string AssociatedUserId = Prefix + "AssociatedUserId";
            public const string FirstName = Prefix + "FirstName";
            public const string LastName = Prefix + "LastName";

            public const string PendingLogin = Prefix + "PendingLogin";
            public const string PendingLoginMode = Prefix + "PendingLoginMode";
        }
    }
}
