/*
 * Registers the social services with Autofac. The user cache, friends cache, cache initializer and
 * profile provider get one instance per lifetime scope tagged "Authenticated" and cannot be
 * resolved outside one, the settings get one instance for the whole container, and the avatar
 * provider and reauthorize command get a new instance per resolve.
 */
using Autofac;
using JetBrains.Annotations;
using SYDENOR.Common.Settings;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Social.Avatar;
using BRITEVEX.Social.Commands;
using BRITEVEX.Social.Friends;
using BRITEVEX.Social.Settings;
using BRITEVEX.Social.User;
using SocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Social.Bootstrap
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class SocialModule : IModuleBootstrapper
    {
        public void Register( ContainerBuilder builder )
        {
            // Depends on the scoped user and friends caches, so it too must be resolved inside an
            // "Authenticated" scope.
            builder.RegisterType<SocialUserAvatarProvider>()
                   .As<ISocialUserAvatarProvider>();

            // AsSelf lets the concrete type be resolved too, and within one scope it is the same
            // instance as the interface.
            builder.RegisterType<SocialNetworkCacheInitializer>()
                   .As<ISocialNetworkCacheInitializer>()
                   .AsSelf()
                   .InstancePerMatchingLifetimeScope( "Authenticated" );

            builder.RegisterType<SocialFriendsCache>()
                   .As<ISocialFriendsCache>()
                   .AsSelf()
                   .InstancePerMatchingLifetimeScope( "Authenticated" );

            builder.RegisterType<SocialUserCache>()
                   .As<ISocialUserCache>()
                   .AsSelf()
                   .InstancePerMatchingLifetimeScope( "Authenticated" );

            builder.RegisterType<SocialNetworkSettings>()
                   .As<ISocialNetworkSettings>()
                   .SingleInstance();

            // Both interfaces resolve to the same instance within a scope.
            builder.RegisterType<SocialNetworkProfileProvider>()
                   .As<ISocialNetworkProfileProvider>()
                   .As<ISocialNetworkProfileMutator>()
                   .InstancePerMatchingLifetimeScope( "Authenticated" );
            
            builder.RegisterType<TryReauthorizePermissionCommand>()
                   .As<ITryReauthorizePermissionCommand>();
        }
    }
}
