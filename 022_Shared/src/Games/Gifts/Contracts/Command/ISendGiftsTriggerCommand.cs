/*
 * Runs the send-gifts flow asynchronously for a trigger against a controller.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Gifts.API.Model;

namespace BRITEVEX.Gifts.API.Contracts.Command
{
    public interface ISendGiftsTriggerCommand
    {
        Task Execute(IControllerBase controller, SendGiftsTrigger trigger);
    }
}
