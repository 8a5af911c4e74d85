/*
 * Command contract that reports a user's action on an in-app call-to-action.
 */
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface ISendInAppUserActionRequestCommand
    {
        Task Execute(long inAppId, long ctaId, MessageAction actionId);
    }
}
