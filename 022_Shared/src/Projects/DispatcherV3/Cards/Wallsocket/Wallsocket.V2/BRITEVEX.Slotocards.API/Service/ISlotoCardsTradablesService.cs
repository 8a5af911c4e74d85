/*
 * One async call that returns the tradables model.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Service
{
    public interface ISlotoCardsTradablesService
    {
        Task<SlotoCardsTradablesModel> GetTradablesInfo();
    }
}
