/*
 * Asynchronous command contract that shows the level-up popup for a controller, using popup info,
 * promotion data and an int callback named updateBalance.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.LevelUp.API.Model;

namespace BRITEVEX.LevelUp.API.Command
{
    public interface IShowLevelUpCommand
    {
        Task Execute(IControllerBase controller, LevelUpPopupInfo info, LevelUpPromotionData promotionData, Action<int> updateBalance);
    }
}
