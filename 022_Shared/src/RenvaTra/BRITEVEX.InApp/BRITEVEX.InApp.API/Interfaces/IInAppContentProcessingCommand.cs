/*
 * Content handler contract. CanExecute tells whether a content type is supported, and Execute
 * processes one message for a controller and completes with a bool.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.InApp.API.Model;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface IInAppContentProcessingCommand
    {
        bool CanExecute(MessageContentType contentType);

        Task<bool> Execute(
            ControllerBase controller,
            UserMessageModel model,
            IViewContext viewContext = null,
            CancellationToken token = default(CancellationToken));
    }
}
