// Stand-in for the game's servers, the machines a player pays to unlock: payment page 3 offers the unlock of each
// machine that supports it and that the player's level or tier has not opened yet; a completed purchase opens the machine
// for the player (lobby/gamesInfo's pay_to_unlock_status); a second purchase of it is refused as already bought, one of
// a machine already open as an option the page does not offer.
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int UnlockMachinePage = 3;
        // values chosen: no file of the sources gives them (an unlock's option id is this plus the machine's id; its price)
        public const int UnlockOptionBase = 1000;
        public const double UnlockMachineCost = 4.99;

        public static string UnlockProduct(int gameId)
        {
            return "unlock_machine_" + gameId;
        }

        private static bool IsUnlockOption(int optionId)
        {
            return optionId > UnlockOptionBase && IsPayToUnlock(optionId - UnlockOptionBase);
        }

        // The machines that support an unlock and that neither the player's level, its tier nor a purchase has opened.
        private static IEnumerable<int> ClosedMachines(Player player)
        {
            return Machines.Where((id, i) => IsPayToUnlock(id) && MachineLevel(i + 1) > player.Level && !player.UnlockedMachines.Contains(id)
                && !(OpensByTier(id, i + 1) && TierOf(player.LoyaltyPoints) >= TierMachinesFromTier));
        }

        private string UnlockMachinePageAnswer(Player player)
        {
            return PaymentPageResult(player, UnlockMachinePage, ClosedMachines(player).Select(id => new
            {
                optionId = UnlockOptionBase + id,
                quantity = 0,
                basicCoins = 0,
                cost = UnlockMachineCost,
                mobileProductName = UnlockProduct(id),
                skuData = new { id = UnlockOptionBase + id, name = UnlockProduct(id), pageType = UnlockMachinePage.ToString(), data = new { gameId = id, gameSubId = id } },
                defaultOption = false
            }));
        }

        private string UnlockTransaction(Player player, int optionId, Dictionary<string, string> request)
        {
            var gameId = optionId - UnlockOptionBase;
            if (player.UnlockedMachines.Contains(gameId))
            {
                return CommonResult(new { status = "MONETIZATION_FEATURE_ALREADY_PURCHASED" });
            }
            if (!ClosedMachines(player).Contains(gameId))
            {
                return CommonError(UnknownPaymentOption);
            }
            var transaction = NewTransaction(player, optionId, UnlockProduct(gameId), UnlockMachineCost, p => 0);
            transaction.Provide = p => p.UnlockedMachines.Add(gameId);
            return TransactionCreated(transaction, request);
        }
    }
}
