/*
 * Asynchronous settings reads for mega bonus and golden spin, both returning
 * MegaBonusSettingsModel.
 */
using System.Threading.Tasks;
using BRITEVEX.MegaBonus.Api.Model;

namespace BRITEVEX.MegaBonus.Api.Service
{
    public interface IMegaBonusService
    {
        Task<MegaBonusSettingsModel> GetMegaBonusSettings();
        Task<MegaBonusSettingsModel> GetGoldenSpinSettings();
    }
}
