/*
 * Declares an asynchronous expiration time update and a flag for whether indication is enabled.
 */
using System.Threading.Tasks;

namespace BRITEVEX.StampCards.Api
{
    public interface IStampCardsIndicationService
    {
        Task UpdateExpirationTime();

        bool IsIndicationEnabled { get; }
    }
}
