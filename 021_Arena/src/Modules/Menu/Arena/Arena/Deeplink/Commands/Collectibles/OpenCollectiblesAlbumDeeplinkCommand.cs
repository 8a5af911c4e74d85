/*
 * Opens the collectibles album at its gallery and records Deeplink as the source. It builds the
 * setting with CollectiblesOpenAlbumSetting.ToGallery, then runs OpenSlotoCardsRootCommand under
 * the given controller. The returned task is that command's own task, so the caller waits for the
 * album flow.
 */
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using XLog;

using Logger = XLog.Logger;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.SlotoCards.Command;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class OpenCollectiblesAlbumDeeplinkCommand : IOpenDeeplinkCommand
    {
        private readonly ICommandFactory _commandFactory;

        public OpenCollectiblesAlbumDeeplinkCommand(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public Task Execute(ControllerBase controller)
        {
            var openAlbumSetting = CollectiblesOpenAlbumSetting.ToGallery(CollectiblesOpenAlbumSource.Deeplink);

            return _commandFactory.Get<OpenSlotoCardsRootCommand>().Execute(controller, openAlbumSetting);
        }
    }
}
