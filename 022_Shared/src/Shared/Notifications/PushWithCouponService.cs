/*
 * Keeps a set of coupon tokens stored under one key in key-value storage, loaded when the service
 * is constructed. Coupons that the galmeria service flags to save are added to the set. All others
 * are raised at once through CouponReceived. HandleTokens runs a callback for each stored token
 * and removes the ones it reports as collected. Each add or removal writes the whole set back to
 * storage under the lock. Dispose detaches from the galmeria service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Env;
using SF.Utils.Threading;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Notifications
{
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    public class PushWithCouponService:IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PushWithCouponService");

        private readonly IGalmeriaService _galmeriaService;
        private readonly IKeyValueStorage _keyValueStorage;
        /// <summary>
        /// Changes to this set, and the writes to storage that follow them, are made while holding
        /// a lock on the set itself.
        /// </summary>
        private readonly HashSet<String> _tokens;
        private Boolean _isAskedForToken;

        public PushWithCouponService(IGalmeriaService galmeriaService, IKeyValueStorage keyValueStorage)
        {
            _galmeriaService = galmeriaService;
            _keyValueStorage = keyValueStorage;
            var tokensFromStorage = _keyValueStorage.Get("PushWithCouponsTokens", new String[0]);
            _tokens = new HashSet<String>(tokensFromStorage);
            _isAskedForToken = false;
            _galmeriaService.CouponReceived += GalmeriaServiceOnCouponReceived;
        }

        public void Dispose()
        {
            _galmeriaService.CouponReceived -= GalmeriaServiceOnCouponReceived;
        }

        /// <summary>
        /// The empty default delegate lets the event be raised even with no subscribers.
        /// </summary>
        public event Action<String> CouponReceived = delegate { };

        public async Task HandleTokens(Func<String, Task<bool>> func, CancellationToken cancellationToken)
        {
            // Loops over a copy, so removing tokens inside the loop doesn't break the enumeration.
            // Tokens added during the run wait for the next call.
            var allTokens = new HashSet<String>(_tokens);
            foreach (var token in allTokens)
            {
                bool isCollected = await func(token);
                Log.Info(LogCategory.Feature | LogCategory.ThirdParty, $"Push with token {token} is collected {(isCollected ? "success" : "fail")}");
                if (isCollected)
                {
                    lock (_tokens)
                    {
                        _tokens.Remove(token);
                        _keyValueStorage.Put("PushWithCouponsTokens", _tokens);
                    }
                }
                // Cancellation is checked only after a token is handled, so the token in progress
                // always finishes, even if cancellation came first.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        public String GetToken()
        {
            // Only the first call per instance reaches the galmeria service; every later call
            // returns null.
            if (_isAskedForToken)
            {
                return null;
            }
            _isAskedForToken = true;
            return _galmeriaService.GetCouponToken();
        }

        private void GalmeriaServiceOnCouponReceived(String token, Boolean needToSave)
        {
            if (needToSave)
            {
                lock (_tokens)
                {
                    _tokens.Add(token);
                    _keyValueStorage.Put("PushWithCouponsTokens", _tokens);
                }
            }
            else
            {
                CouponReceived(token);
            }
        }
    }
}
