/*
 * Works out the startup client type by taking the startup social platform from one provider and
 * passing it to the client type resolver. Nothing is cached: each read of StartupClientType
 * queries both collaborators again, so the result reflects whatever they return at that moment.
 */
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;

namespace BRITEVEX.Contracts.Session
{
    public class StartupClientTypeProvider : IStartupClientTypeProvider
    {
        private readonly IStartupSocialPlatformProvider _startupSocialPlatformProvider;
        private readonly IClientTypeResolver _clientTypeResolver;

        public StartupClientTypeProvider(IStartupSocialPlatformProvider startupSocialPlatformProvider,
            IClientTypeResolver clientTypeResolver)
        {
            _startupSocialPlatformProvider = startupSocialPlatformProvider;
            _clientTypeResolver = clientTypeResolver;
        }

        public ClientType StartupClientType => _clientTypeResolver.Resolve(_startupSocialPlatformProvider.StartupSocialPlatform);
    }
}
