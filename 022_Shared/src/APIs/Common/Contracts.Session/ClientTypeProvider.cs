/*
 * Resolves the client type on each read of Current by handing the current login mode's social
 * platform to an injected resolver. Nothing is cached, so a change of login mode shows up on the
 * next read.
 */
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;

namespace BRITEVEX.Contracts.Session
{
    public class ClientTypeProvider : IClientTypeProvider
    {
        public delegate ClientTypeProvider Factory(ILoginModeProvider loginModeProvider);

        private readonly ILoginModeProvider _loginModeProvider;
        private readonly IClientTypeResolver _clientTypeResolver;

        public ClientTypeProvider(
            ILoginModeProvider loginModeProvider,
            IClientTypeResolver clientTypeResolver)
        {
            _loginModeProvider = loginModeProvider;
            _clientTypeResolver = clientTypeResolver;
        }

        public ClientType Current
        {
            get { return _clientTypeResolver.Resolve(_loginModeProvider.Current.SocialPlatform); }
        }
    }
}
