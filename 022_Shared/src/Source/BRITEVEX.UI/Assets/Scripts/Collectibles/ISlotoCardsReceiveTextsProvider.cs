/*
 * Text provider with an async call that caches trigger texts, plus synchronous lookups of ace text
 * by trigger and of regular text by trigger and card count.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles
{
    public interface ISlotoCardsReceiveTextsProvider
    {
        Task CacheTriggerTexts();

        string GetAceText(string trigger);

        string GetRegularText(string trigger, int cardCount);
    }
}
