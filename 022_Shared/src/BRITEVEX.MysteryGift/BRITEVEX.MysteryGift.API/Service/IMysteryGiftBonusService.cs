/*
 * Asynchronous contract for mystery gift bonuses: list the available bonuses, read the bonus
 * settings, and play the bonus at a chosen int index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using BRITEVEX.MysteryGift.API.Model;

namespace BRITEVEX.MysteryGift.API.Service
{
    public interface IMysteryGiftBonusService
    {
        Task<List<MysteryGiftBonusModel>> GetAvailableBonuses();
        Task<PlayMysteryBonusResponseModel> PlayMysteryBonus(int chosenIndex);
        Task<MysteryGiftBonusSettingsModel> GetMysteryBonusSettings();
    }
}
