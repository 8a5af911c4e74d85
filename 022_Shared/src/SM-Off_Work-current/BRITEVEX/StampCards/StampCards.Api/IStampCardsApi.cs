/*
 * Declares one asynchronous request returning a StampCardsGetCardsResponse.
 */
using BRITEVEX.StampCards.Api.Dto;
using System.Threading.Tasks;

namespace BRITEVEX.StampCards.Api
{
    public interface IStampCardsApi
    {
        Task<StampCardsGetCardsResponse> GetStampCards();
    }
}
