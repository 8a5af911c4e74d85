/*
 * One executable user message action. CanExecute checks a message; Execute runs it with a
 * controller and a source and returns an ActionResult asynchronously.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Shared.UserMessages
{
    public interface IUserAction
    {
        bool CanExecute(UserMessageModel message);
        Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source);
    }
}
