/*
 * Asynchronously collects a given user bonus and exposes the BonusTypeId values the command is
 * associated with.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.PlayerProfile.API.Interface
{
    public interface IInboxSpecificCollectBonusCommand
    {
        BonusTypeId[] BonusTypes { get; }
        Task<CollectUserBonusResponse> Execute(UserBonus userBonus, IViewContext viewContext, CancellationToken stopToken);
    }
}
