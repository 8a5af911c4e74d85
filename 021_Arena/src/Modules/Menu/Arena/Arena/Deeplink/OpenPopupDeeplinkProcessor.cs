/*
 * Maps an OpenPopupDeeplink's Target string to the command that opens that screen. The table holds
 * factory delegates, so each command is resolved from the ICommandFactory only when a matching
 * link arrives, not at construction.
 */
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using System;
using System.Collections.Generic;
using XLog;

using Logger = XLog.Logger;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public class OpenPopupDeeplinkProcessor : IOpenPopupDeeplinkProcessor
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer, so "album" does not match
        /// "Album".
        /// </summary>
        private readonly Dictionary<string, Func<IOpenDeeplinkCommand>> _deeplinkHandrers;

        public OpenPopupDeeplinkProcessor(ICommandFactory commandFactory)
        {
            _deeplinkHandrers = new Dictionary<string, Func<IOpenDeeplinkCommand>>()
            {
                {"Album", commandFactory.Get<OpenCollectiblesAlbumDeeplinkCommand>},
                {"VipBox", commandFactory.Get<OpenVipBoxDeeplinkCommand>},
                {"BuyCoins", commandFactory.Get<OpenCoinsPaymentPageDeeplinkCommand>},
                {"BuyBoosters", commandFactory.Get<OpenBoostersPaymentPageDeeplinkCommand>},
                {"Piggy", commandFactory.Get<OpenPiggyBankDeeplinkCommand>},
                {"Gifts", commandFactory.Get<OpenGiftsPopupDeeplinkCommand>}
            };
        }

        /// <summary>
        /// For a known target it resolves and runs the command, returning true once its task
        /// completes; an unknown target returns false without running anything. A null Target makes
        /// TryGetValue throw.
        /// </summary>
        public async Task<bool> ProcessOpenPopupDeeplink(OpenPopupDeeplink deeplink, ControllerBase controller)
        {
            if (_deeplinkHandrers.TryGetValue(deeplink.Target, out var getCommand))
            {
                await getCommand().Execute(controller);
                return true;
            }

            return false;
        }
    }
}
