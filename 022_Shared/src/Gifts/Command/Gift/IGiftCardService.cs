/*
 * Contract for checking the collectible card send limit and sending cards to friends.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    public interface IGiftCardService
    {
        Task<bool> LimitReached();
        Task SendCards(string[] friendIds, int[] cardIds);
    }
}
