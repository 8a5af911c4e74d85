/*
 * Reports whether any pending deeplink is a trivia deeplink. It passes a callback to the
 * deeplinking service, which inspects each link and collects the answer in a field that Check then
 * returns.
 */
using System.Threading.Tasks;

using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class CheckForTriviaDeeplinkCommand
    {
        private readonly DeeplinkingService _deeplinkingService;

        private bool _hasTriviaDeeplink;

        public CheckForTriviaDeeplinkCommand(DeeplinkingService deeplinkingService)
        {
            _deeplinkingService = deeplinkingService;
        }

        public async Task<bool> Check()
        {
            await _deeplinkingService.ProcessLinks(CheckDeeplink, null);
            return _hasTriviaDeeplink;
        }

        private async Task<bool> CheckDeeplink(DeeplinkBase deeplink)
        {
            // The OR keeps the flag true once any TriviaDeeplink has been seen, even if later
            // links are of other kinds.
            _hasTriviaDeeplink = _hasTriviaDeeplink || deeplink is TriviaDeeplink;
            return false;
        }
    }
}
