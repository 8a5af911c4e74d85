/*
 * Declares a command that asynchronously reports whether the gift card limit is reached.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal interface ICheckGiftCardLimitCommand
    {
        Task<bool> Execute();
    }
}
