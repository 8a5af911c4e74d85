/*
 * Refreshes promotion state from the server and merges overlapping requests into one. Both public
 * methods route to EnsureUpdatePromotions, which starts UpdatePromotionsInternal only when none is
 * pending. Otherwise it hands back the running task. The internal task waits, fetches all active
 * promotions, wraps them in a new PromotionsRepository and gives that to the provider. It raises
 * PromotionsUpdated only for non-silent calls. _currentUpdate marks an update in flight and is
 * cleared in finally, on success and failure alike.
 */
using SYDENOR.Common.Logging;
using BRITEVEX.Promotions.Api;
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.Promotions.Repository;
using System;
using System.Threading.Tasks;
using DynamicConfig;
using XLog;

namespace BRITEVEX.Promotions
{
    public class PromotionsUpdateService
    {
        public event Action PromotionsUpdated = () => { };

        private readonly IPromotionsApi _promotionsApi;
        private readonly IPromotionProvider _promotionProvider;
        private readonly int _delayBeforeRefresh;

        private Task _currentUpdate;

        public PromotionsUpdateService(IPromotionsApi promotionsApi, IPromotionProvider promotionProvider, IDynamicConfig dynamicConfig)
        {
            _promotionsApi = promotionsApi;
            _promotionProvider = promotionProvider;
            // The delay in milliseconds is read once here, so later changes to the config value do
            // not affect this instance.
            _delayBeforeRefresh = dynamicConfig.Get<int>("promotions:delay_before_refresh_ms");
        }

        public virtual Task UpdatePromotionsWithDelay(bool silent = true)
        {
            return EnsureUpdatePromotions(_delayBeforeRefresh, silent);
        }

        public virtual Task UpdatePromotions(bool silent = true)
        {
            return EnsureUpdatePromotions(0, silent);
        }

        /// <summary>
        /// A call that arrives while an update is pending gets that task back, which keeps the
        /// first caller's delay and silent flag. So a non-silent call made during a silent update
        /// does not raise PromotionsUpdated.
        /// </summary>
        private Task EnsureUpdatePromotions(int delay, bool silent)
        {
            if (_currentUpdate == null)
            {
                var update = UpdatePromotionsInternal(delay, silent);
                // If the internal task finished synchronously, its finally has already cleared
                // _currentUpdate. Storing the completed task here would make every later call
                // return it without fetching again.
                if (!update.IsCompleted)
                {
                    _currentUpdate = update;
                }

                return update;
            }

            return _currentUpdate;
        }

        private async Task UpdatePromotionsInternal(int delay, bool silent)
        {
            await Task.Delay(delay);
            try
            {
                Log.Info(LogCategory.Application | LogCategory.Api, "Update promotions");
                // The provider receives a brand-new repository built from the fetched list,
                // replacing whatever it held before.
                _promotionProvider.UpdateState(new PromotionsRepository(await _promotionsApi.GetAllActivePromotions()));

                if (!silent)
                {
                    PromotionsUpdated();
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the returned task still completes
                // successfully and awaiting callers never see the exception. If the fetch throws,
                // UpdateState is never reached.
                Log.Error(LogCategory.Application | LogCategory.Api, "Failed to update promotions", e);
            }
            finally
            {
                _currentUpdate = null;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PromotionsUpdateService");
    }
}
