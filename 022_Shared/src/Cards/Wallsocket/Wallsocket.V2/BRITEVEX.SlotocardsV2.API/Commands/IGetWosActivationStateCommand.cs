/*
 * Async command that maps a collection id to its WosActivationState.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCardsV2.API.Model;

namespace BRITEVEX.SlotoCardsV2.API
{
    public interface IGetWosActivationStateCommand
    {
        Task<WosActivationState> Execute(int collectionId);
    }
}
