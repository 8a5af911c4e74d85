/*
 * Autofac module that binds ILevelServiceApi and IPersonalJackpotsApi to their game-mode classes,
 * each shared within one lifetime scope tagged "Authenticated".
 */
using Autofac;
using BRITEVEX.Arena.GameMode.Stub;
using BRITEVEX.PersonalJackpots.API;
using SM.UserInfo.Api;

namespace BRITEVEX.Arena.GameMode
{
    public class GameModeLaterRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Autofac throws when either service is resolved with no scope tagged "Authenticated"
            // at or above the requesting scope.
            builder.RegisterType<LevelServiceGameModeApi>().As<ILevelServiceApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PersonalJackpotGameModeApi>().As<IPersonalJackpotsApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
