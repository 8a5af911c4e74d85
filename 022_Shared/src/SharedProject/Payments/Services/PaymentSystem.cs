/*
 * Fetches payment pages and creates purchase transactions through the lobby API. A failed page
 * fetch becomes a null page, and a failed purchase becomes a CreateTransactionResult carrying an
 * Error reason; both failures are logged and reported to analytics. The piggy-bank variants first
 * request a payment token and pass it to the server as a "token" parameter. Apart from the
 * injected services, the only state is the fixed screen resolution and the device payment method
 * that the constructor copies into the static PaymentMethodHolder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.Payments.Service
{
	public class PaymentSystem
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentSystem");
		private const LogCategory BaseCategory = LogCategory.Payments;

		private readonly LobbyApi _lobbyApi;
		private readonly ExecutionStrategies _executionStrategies;

		/// <summary>
		/// Fixed at Medium and sent with every payment page request made here.
		/// </summary>
		private readonly ScreenResolutionType ScreenResolutionType = ScreenResolutionType.Medium;

		private readonly IAdx _adx;
		private readonly RenvatraAnalytics _analytics;

		public PaymentSystem(LobbyApi lobbyApi, ExecutionStrategies executionStrategies, IAdx adx, RenvatraAnalytics analytics, IDeviceInfo deviceInfo)
		{
			_lobbyApi = lobbyApi;
			_executionStrategies = executionStrategies;
			_adx = adx;
			_analytics = analytics;

			// PaymentMethodHolder is static, so each new PaymentSystem overwrites the value left
			// by any earlier instance.
			PaymentMethodHolder.PaymentMethod = deviceInfo.PaymentMethod;
		}
		
		public async Task<PaymentPage<TSkuData>> GetPaymentPage<TSkuData>(
			PaymentPageType paymentPageType, 
			IList<KeyValuePair<string, string>> additionalParameters, 
			IViewContext viewContext,
			CancellationToken stopToken)
		{
			// The lobby call is wrapped by the no-internet retry strategy and by the
			// recoverable-exception strategy, in the order given. The fallback passed to both is
			// default, which is null for this reference type. A null response is then reported by
			// ProcessPaymentPageResponse as "Response is (null).".
			GetPaymentPageResponse<TSkuData> response = await 
				Exec.AsyncBlock(() => _lobbyApi.GetPaymentPage<TSkuData>
					(paymentPageType, ScreenResolutionType, additionalParameters))
					.With(func => _executionStrategies.RetryIfNoInternetWithPopup
						(func, viewContext, default(GetPaymentPageResponse<TSkuData>), stopToken))
					.With(func => _executionStrategies.ReturnOnRecoverableException
						(func, default(GetPaymentPageResponse<TSkuData>)))
					.Build();

			PaymentPage<TSkuData> paymentPage = ProcessPaymentPageResponse(paymentPageType, response, null);
			return paymentPage;
		}

		/// <summary>
		/// This overload takes no view context or stop token, so it has no no-internet retry popup;
		/// only the recoverable-exception fallback applies.
		/// </summary>
		public async Task<PaymentPage<TSkuData>> GetPaymentPage<TSkuData>(PaymentPageType paymentPageType, IList<KeyValuePair<string, string>> additionalParameters)
		{
			GetPaymentPageResponse<TSkuData> response = await Exec.AsyncBlock(() => _lobbyApi.GetPaymentPage<TSkuData>(paymentPageType, ScreenResolutionType, additionalParameters))
													.With(func => _executionStrategies.ReturnOnRecoverableException(func, default(GetPaymentPageResponse<TSkuData>)))
													.Build();

			PaymentPage<TSkuData> paymentPage = ProcessPaymentPageResponse(paymentPageType, response, null);
			return paymentPage;
		}

		public async Task<PaymentPage<object>> GetPaymentPageForPiggy(
			IViewContext viewContext,
			CancellationToken stopToken)
		{
		    // Captured by the lambda so the failure cause can be passed on to
		    // ProcessPaymentPageResponse after Build has run the block.
		    string reason = null;

			GetPaymentPageResponse<object> response = await Exec.AsyncBlock(async () =>
			{
				var tokenResponse = await _lobbyApi.GetPiggyBankPaymentToken();
				
				// Cancellation is checked only after the token request has completed, and the
				// lambda then returns null with a reason instead of throwing.
				if(stopToken.IsCancellationRequested)
				{
                    reason = "StopToken cancellation requested.";
				    return null;
				}

                if(string.IsNullOrEmpty(tokenResponse.token))
                {
                    reason = "Token is (null).";
                    return null;
                }

                // Cleared before the page request so that a reason set by an earlier run of this
                // block cannot be reported for a later failure.
                reason = null;
                
				return await _lobbyApi.GetPaymentPage<object>(PaymentPageType.BreakPiggyBank, ScreenResolutionType, new []{new KeyValuePair<string, string>("token", tokenResponse.token) }, false);
			})
			.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, viewContext, default(GetPaymentPageResponse<object>), stopToken))
			.With(func => _executionStrategies.ReturnOnRecoverableException(func, default(GetPaymentPageResponse<object>)))
			.Build();

			PaymentPage<object> paymentPage = ProcessPaymentPageResponse(PaymentPageType.BreakPiggyBank, response, reason);
			return paymentPage;
		}

		/// <summary>
		/// Returns the page only when the response, its page and at least one option are all
		/// present. Otherwise a reason is chosen, an error is logged, two analytics events are sent
		/// and null is returned. For example, a page whose options list is empty gives "PaymentPage
		/// has no options.".
		/// </summary>
		private PaymentPage<TSkuData> ProcessPaymentPageResponse<TSkuData>(PaymentPageType paymentPageType,
			GetPaymentPageResponse<TSkuData> response, string reason)
		{
			if (response != null && response.paymentPage != null)
			{
				if (response.paymentPage.options != null && response.paymentPage.options.Count > 0)
				{
					return response.paymentPage;
				}
			}

            // A reason supplied by the caller takes precedence over the checks below.
            if(reason == null)
            {
                if(response == null)
                {
                    reason = "Response is (null).";
                }
                else if(response.paymentPage == null)
                {
                    reason = "PaymentPage is (null).";
                }
                else
                {
                    reason = "PaymentPage has no options.";
                }
            }

			Log.Error(LogCategory.Network | LogCategory.Payments, String.Format("Payment/{0}/GET_PAYMENTPAGE_FAILED: Reason = {1}", paymentPageType, reason));
			// The string-keyed event carries the page type in its name, "(empty)" as its label and
			// 0 as its value.
			_analytics.LogEvent(string.Format("Payment/{0}/GET_PAYMENTPAGE_FAILED", paymentPageType), "(empty)", reason, 0);
			_analytics.LogEvent(() => new GetPaymentPageFailedEvent(paymentPageType, reason));

			return null;
		}

		/// <summary>
		/// Only the page id, option id, source and extra parameters go to the server. The payment
		/// type, product name and cost are used only for logging and analytics. Only AppException
		/// is caught; it is turned into a null response.
		/// </summary>
		public async Task<CreateTransactionResult> CreateTransaction
			(PaymentType paymentType, string mobileProductName, double cost, int paymentPageId, int paymentOptionId, TransactionSourceType transactionSourceType, 
			 IList<KeyValuePair<string, string>> additionalParams = null)
		{
			await _adx.SendEvent("begin_pp_purchase");

			_analytics.LogEvent(() => new UserBuyActionEvent(transactionSourceType));

			UniformResponse<TransactionStatusResponse> response;

			try
			{
			    response = await 
			        _lobbyApi.CreateTransaction(paymentPageId, paymentOptionId, transactionSourceType, additionalParams);
			}
			catch (AppException ex)
			{
			    Log.Error(LogCategory.Payments | LogCategory.Api, "Failed to create transaction", ex);
			    response = null;
			}

			var result = ProcessCreateTransactionResponse(paymentType, mobileProductName, cost, response, null);
			return result;
		}

        /// <summary>
        /// Fetches a piggy-bank token and sends it as the only extra parameter, always with the
        /// PiggyBankDialog source and the BreakPiggyBank payment type.
        /// </summary>
        public async Task<CreateTransactionResult> CreateTransactionForPiggy(
            string  mobileProductName, 
            double  cost, 
            int     paymentPageId, 
            int     paymentOptionId,
		    CancellationToken stopToken)
        {
			await _adx.SendEvent("begin_pp_purchase");

			_analytics.LogEvent(() => new UserBuyActionEvent(TransactionSourceType.PiggyBankDialog));

			string reason = null;

			UniformResponse<TransactionStatusResponse> response;

			try
			{
				var tokenResponse = await _lobbyApi.GetPiggyBankPaymentToken();

				if(stopToken.IsCancellationRequested)
				{
					// This early return skips ProcessCreateTransactionResponse, so cancellation
					// produces no failure log or analytics event.
					return new CreateTransactionResult{ Error = "StopToken cancellation requested." };
				}
				else if(string.IsNullOrEmpty(tokenResponse.token))
				{
					response = null;
					reason = "Token is (null).";
				}
				else
				{
					response = await _lobbyApi.CreateTransaction(paymentPageId, paymentOptionId, TransactionSourceType.PiggyBankDialog, 
						new []{new KeyValuePair<string, string>("token", tokenResponse.token) });
				}
			}
			catch (AppException ex)
			{
				Log.Error(LogCategory.Payments | LogCategory.Api, "Failed to create transaction", ex);
				response = null;
			}

            var result = ProcessCreateTransactionResponse(PaymentType.BreakPiggyBank, mobileProductName, cost, response, reason);
            return result;
        }

        /// <summary>
        /// A purchase succeeds only when the response and its data exist, ErrorCode is 0, the
        /// ticket is non-empty and the status is empty or "OK". Failure reasons are checked in a
        /// fixed order, and a bad status is checked before the error code. For example, status
        /// "DECLINED" with ErrorCode 5 reports "DECLINED", while status "OK" with ErrorCode 5
        /// reports "ErrorCode = 5".
        /// </summary>
        private CreateTransactionResult ProcessCreateTransactionResponse(PaymentType paymentType, 
            string mobileProductName, 
            double cost, 
            UniformResponse<TransactionStatusResponse> response, 
            string reason)
        {
            if (response != null && response.Data != null && response.ErrorCode == 0 
                    && !String.IsNullOrEmpty(response.Data.transactionTicket))
            {

                if (String.IsNullOrEmpty(response.Data.status) || response.Data.status == "OK")
                {
                    // The cost is formatted with "F2" and the invariant culture, so 4.5 becomes
                    // "4.50" with a dot whatever the device locale.
                    _analytics.LogEvent(() => new CreateTransactionResponseEvent(paymentType, mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture),
                        response.Data.transactionTicket));
                    
                    return new CreateTransactionResult { TransactionId = response.Data.transactionTicket };
                }
            }

            if(reason == null)
            {
                if(response == null)
                {
                    reason = "Response is (null)";
                }
                else if(response.Data == null)
                {
                    reason = "Response data is (null)";
                }
                else if(!string.IsNullOrEmpty(response.Data.status) && response.Data.status != "OK")
                {
                    reason = response.Data.status;
                }
                else if(response.ErrorCode != 0)
                {
                    reason = string.Format("ErrorCode = {0}", response.ErrorCode);
                }
                else if(string.IsNullOrEmpty(response.Data.transactionTicket))
                {
                    reason = string.Format("transactionTicket is (null)", response.ErrorCode);
                }
                else
                {
                    reason = "(empty)";
                }
            }

            Log.Error(LogCategory.Payments | LogCategory.Api, String.Format("Payment/{0}/CREATE_TRANSACTION_FAILED: ProductName = {1}, Reason = {2}", paymentType, mobileProductName, reason));
            // The numeric analytics value is the cost rounded to an int with Math.Round's default
            // to-even rounding: 4.99 gives 5 and 2.5 gives 2. The label joins the product name and
            // the formatted cost, as in "name/4.99".
            _analytics.LogEvent(String.Format("Payment/{0}/CREATE_TRANSACTION_FAILED", paymentType), mobileProductName + "/" + cost.ToString("F2", CultureInfo.InvariantCulture), reason, (int)Math.Round(cost));
            _analytics.LogEvent(() => new CreateTransactionFailedEvent(paymentType, mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture), reason));

            return new CreateTransactionResult { Error = reason };
        }

		/// <summary>
		/// Buys a personal offer with a single PurchaseOffer call. Two ad events are sent first.
		/// Success requires a positive tran_id, which becomes the TransactionId as a decimal
		/// string. Only AppException is caught.
		/// </summary>
		public async Task<CreateTransactionResult> CreateTransactionFromOffer(long offerId, string mobileProductName, double cost)
		{
			await _adx.SendEvent("buy_in_po");
			await _adx.SendEvent("begin_pp_purchase");

			_analytics.LogEvent(() => new UserBuyActionEvent(TransactionSourceType.PersonalizedOffer));

			UniformResponse<PurchaseOfferResponse> response;
			try
			{
				response = await _lobbyApi.PurchaseOffer(offerId, mobileProductName);
			}
			catch (AppException ex)
			{
				Log.Error(LogCategory.Payments | LogCategory.Api, "Failed to create transaction for offer", ex);
				response = null;
			}

			// tran_id is the only success test here; no ErrorCode or status field is checked.
			if (response != null && response.Data != null && response.Data.tran_id > 0)
			{
				_analytics.LogEvent(() => new CreateTransactionResponseEvent("PersonalOffer", mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture),
					response.Data.tran_id.ToString()));
					
				return new CreateTransactionResult { TransactionId = response.Data.tran_id.ToString() };
			}

			string reason;
			if (response == null)
			{
				reason = "Response is (null)";
			}
			else if (response.Data == null)
			{
				reason = "Response data is (null)";
			}
			else
			{
				// When data is present but tran_id is not positive, the tran_id itself is reported
				// as the error code, so tran_id 0 gives "ErrorCode = 0".
				reason = string.Format("ErrorCode = {0}", response.Data.tran_id);
			}

			// Offer failures are logged at warning level, unlike the error-level logs in
			// ProcessCreateTransactionResponse.
			Log.Warn(LogCategory.Payments | LogCategory.Api, string.Format("Payment/PersonalOffer/CREATE_TRANSACTION_FAILED: ProductName = {0}, Reason = {1}", mobileProductName, reason));
			_analytics.LogEvent("Payment/PersonalOffer/CREATE_TRANSACTION_FAILED", mobileProductName + "/" + cost.ToString("F2", CultureInfo.InvariantCulture), reason, (int)Math.Round(cost));
			_analytics.LogEvent(() => new CreateTransactionFailedEvent("PersonalOffer", mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture), reason));

			return new CreateTransactionResult { Error = reason };
		}
	}
}
