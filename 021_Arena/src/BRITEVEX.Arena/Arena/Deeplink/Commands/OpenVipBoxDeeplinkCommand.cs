/*
 * Deeplink entry point for the VIP box. On every call, Execute gets an OpenVipBoxCommand from the
 * command factory and returns that command's task, so the feature check and controller creation
 * happen in that command.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.Arena.Commands;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class OpenVipBoxDeeplinkCommand : IOpenDeeplinkCommand
    {
        private readonly ICommandFactory _commandFactory;

        public OpenVipBoxDeeplinkCommand(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public Task Execute(ControllerBase controller)
        {
            return _commandFactory.Get<OpenVipBoxCommand>().Execute(controller);
        }
    }
}
