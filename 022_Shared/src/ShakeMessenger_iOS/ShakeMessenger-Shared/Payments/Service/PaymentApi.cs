/*
 * Sends an in-app purchase to the lobby server for verification and turns the server's status
 * string into a VerifyStatus on the payment. UpdateTransaction makes the first call. If the answer
 * is IN_PROCESS, CheckTransactionForCompletion polls until the status changes, and
 * ProcessTransactionStatus then maps the final status. A missing response, an unknown status or
 * TRANSACTION_NOT_FOUND starts a timer stored on the payment, so repeated failures across later
 * calls become Unrecoverable once a configured timeout passes. Each path reports its result to the
 * purchase observer.
 */
using InAppPurchases;
using Newtonsoft.Json;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service
{
	public class PaymentApi : IPaymentApi<TransactionStatusResponse>
	{
		#region Constants

		private static readonly XLog.Logger Log = XLog.LogManager.Default
				.GetLogger("PaymentApi");

		public static bool VerifyTransactionFailBeforeUpdate = false;
		public static bool VerifyTransactionFailAfterUpdate = false;

		#endregion

		private readonly LobbyApi _api;
		private readonly PaymentSettings _settings;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly IPurchaseObserver _purchaseObserver;

		public PaymentApi(LobbyApi api, PaymentSettings settings,
			ExecutionStrategies executionStrategies, IPurchaseObserver purchaseObserver)
		{
			_api = api;
			_settings = settings;
			_executionStrategies = executionStrategies;
			_purchaseObserver = purchaseObserver;
		}

		public async Task<TransactionStatusResponse>
			UpdateTransaction(IPayment payment, bool recovery)
		{
			// The execution strategy wraps the call with null as its fallback value, so every step
			// below must accept a null response.
			var response = await Exec.AsyncBlock(() =>
				_api.UpdateTransaction(payment.TransactionId,
				payment.GetValidationValues(), recovery))
				.With(func => _executionStrategies.ReturnOnRecoverableException<TransactionStatusResponse>(func, null))
				.Build().ConfigureAwait(false);
			// "(null)" is written when there is no response, so the payment never keeps a status
			// from an earlier call.
			payment.TransactionStatus = response == null ? "(null)" : response.status;

			// Try to recover transaction by Ticket,
			// this could help in edge cases when transaction was
			// successfully passed to server but server did not sent response to ios app
			if (recovery && response != null
				&& !string.IsNullOrEmpty(response.transactionTicket))
			{
				// This only happens in recovery mode with a non-empty ticket. The ticket replaces
				// TransactionId, so the status polls in CheckTransactionForCompletion query by the
				// ticket.
				payment.TransactionId = response.transactionTicket;
			}

			// IN_PROCESS is not mapped here. The mapping waits until polling in
			// CheckTransactionForCompletion has finished.
			if (response != null && response.status == "IN_PROCESS")
			{
				var verificationData = new VerificationData()
				{
					RequestUrl = string.Empty,
					RequestParam = string.Empty,
					Response = JsonConvert.SerializeObject(response),
					ServerStatusCode = response.status,
					Message = "The transaction is in the pending state.",
					ResponseStatus = "200",
				};

				// The observer hears about the pending state before any polling delay starts.
				_purchaseObserver.OnGetTransactionStatusWaiting(recovery, verificationData);

				response = await CheckTransactionForCompletion(payment, recovery);
			}
			else
			{
				// Every other outcome, including a null response, is mapped at once.
				ProcessTransactionStatus(response, payment);

				var verificationData = new VerificationData()
				{
					RequestUrl = string.Empty,
					RequestParam = string.Empty,
					Response = response == null ? string.Empty : JsonConvert.SerializeObject(response),
					ServerStatusCode = response == null ?
						string.Empty : response.status,
					Message = string.Empty,
					ResponseStatus = string.Empty,
				};

				_purchaseObserver.OnVerifyTransactionResponse(recovery, verificationData);
			}

			// After polling, this is the last poll result, which may be null or still IN_PROCESS.
			return response;
		}

		private async Task<TransactionStatusResponse> CheckTransactionForCompletion(
			IPayment payment, bool recovery)
		{
			TransactionStatusResponse response = null;
			// There are at most 15 polls. Each IN_PROCESS answer is followed by a 2-second delay,
			// even on the last pass. If every poll says IN_PROCESS, that adds about 30 seconds of
			// waiting, and the payment ends as NeedRetry.
			for (int i = 0; i < 15; ++i)
			{
				response = await Exec.AsyncBlock(() =>
					_api.GetTransactionStatus(payment.TransactionId))
					.With(func => _executionStrategies.ReturnOnRecoverableException<TransactionStatusResponse>(func, null))
					.Build().ConfigureAwait(false);
				payment.TransactionStatus = response == null ? "(null)" : response.status;
				// A null response also stops polling, because retrying is left to the NeedRetry
				// timer rather than this loop.
				if (response == null || response.status != "IN_PROCESS")
				{
					break;
				}

				await Task.Delay(TimeSpan.FromSeconds(2));
			}
			ProcessTransactionStatus(response, payment);

			var verificationData2 = new VerificationData()
			{
				RequestUrl = string.Empty,
				RequestParam = string.Empty,
				Response = response == null ? string.Empty : JsonConvert.SerializeObject(response),
				ServerStatusCode = response == null ? string.Empty : response.status,
				Message = string.Empty,
				ResponseStatus = string.Empty,
			};

			_purchaseObserver.OnGetTransactionStatusResponse(recovery, verificationData2);
			return response;
		}

		private void ProcessTransactionStatus(TransactionStatusResponse response,
			IPayment payment)
		{
			// A missing response is treated like an unknown status, so it goes through the retry
			// timeout.
			if (response == null)
			{
				HandleNeedRetry(null, payment);
			}
			else if (response.status == "OK")
			{
				// Success by IAP Server
				payment.VerifyStatus = VerifyStatus.Provided;
			}
			else if (response.status == "ALREADY_PROVIDED")
			{
				// A duplicate still counts as delivered, but it is flagged with a warning.
				payment.VerifyStatus = VerifyStatus.Provided;
				payment.Warning = PaymentWarning.TransactionDuplicated;
			}
			else if (response.status == "IN_PROCESS")
			{
				// Server is busy. Try later.
				payment.VerifyStatus = VerifyStatus.NeedRetry;
			}
			else if (response.status == "NATIVE_TRANSACTION_DUPLICATED"
				|| response.status == "TRANSACTION_REJECTED"
				|| response.status == "RECEIPT_VALIDATION_FAILED"
				|| response.status == "FULFILLED_EXTERNALLY"
				|| response.status == "FORCE_CLOSE")
			{
				payment.VerifyStatus = VerifyStatus.Unrecoverable;
			}
			else if (response.status == "TRANSACTION_NOT_FOUND")
			{
				HandleTransactionNotFound(response, payment);
			}
			else
			{
				// Any status not listed above falls through to retry handling, not to failure.
				HandleNeedRetry(response, payment);
			}
		}

		private void HandleTransactionNotFound(TransactionStatusResponse response,
			IPayment payment)
		{
			Log.Info(LogCategory.Payments, "Transaction status is TRANSACTION_NOT_FOUND. Checking TransactionNotFoundTimestamp.");

			// Zero means the not-found timer has not started. The timestamp is never cleared in
			// this code, so it measures from the first TRANSACTION_NOT_FOUND. With a 10-minute
			// timeout, a first hit at T starts the timer. A repeat at T+5 minutes gives NeedRetry,
			// and one at T+11 minutes gives Unrecoverable.
			if (payment.TransactionNotFoundTimestamp == 0)
			{
				payment.TransactionNotFoundTimestamp = DateTime.UtcNow.Ticks;
				payment.VerifyStatus = VerifyStatus.NeedRetry;

				Log.Info(LogCategory.Payments, $"TransactionNotFoundTimestamp is not set, setting TransactionNotFoundTimestamp = {payment.TransactionNotFoundTimestamp}. Marking payment as NeedRetry.");
			}
			else
			{
				Log.Info(LogCategory.Payments, $"TransactionNotFoundTimestamp = {payment.TransactionNotFoundTimestamp}. Checking if PaymentUnrecoverableTimeout has expired.");

				// The comparison is strict. An elapsed time exactly equal to the timeout still
				// gives NeedRetry.
				if (TimeSpan.FromTicks(DateTime.UtcNow.Ticks - payment.TransactionNotFoundTimestamp) > _settings.PaymentUnrecoverableTimeout)
				{
					payment.VerifyStatus = VerifyStatus.Unrecoverable;

					Log.Info(LogCategory.Payments, "PaymentUnrecoverableTimeout has expired. Marking payment as Unrecoverable.");
				}
				else
				{
					payment.VerifyStatus = VerifyStatus.NeedRetry;

					Log.Info(LogCategory.Payments, "PaymentUnrecoverableTimeout has not yet expired. Marking payment as NeedRetry.");
				}
			}
		}

		private void HandleNeedRetry(TransactionStatusResponse response,
			IPayment payment)
		{
			// ErrorDescription is overwritten on every call, before the timeout check, so it
			// always describes the latest failure.
			payment.ErrorDescription = response == null
				? "response is (null)"
				: string.Format("status = {0}, message = \"{1}\"", response.status, response.message);

			Log.Info(LogCategory.Network | LogCategory.Payments, "Transaction status is NEED_RETRY. Checking TransactionNeedRetryTimestamp.");

			// This timer is separate from the not-found timestamp. Each kind of failure therefore
			// has its own start time and its own timeout.
			if (payment.TransactionNeedRetryTimestamp == 0)
			{
				payment.TransactionNeedRetryTimestamp = DateTime.UtcNow.Ticks;
				payment.VerifyStatus = VerifyStatus.NeedRetry;

				Log.Info(LogCategory.Payments, $"TransactionNeedRetryTimestamp is not set, setting TransactionNeedRetryTimestamp = {payment.TransactionNeedRetryTimestamp}. Marking payment as NeedRetry.");
			}
			else
			{
				Log.Info(LogCategory.Payments, $"TransactionNeedRetryTimestamp = {payment.TransactionNeedRetryTimestamp}. Checking if PaymentNeedRetryTimeout has expired.");

				// Ticks are 100-nanosecond UTC units, so the difference converts directly to a
				// TimeSpan for comparison with PaymentNeedRetryTimeout.
				if (TimeSpan.FromTicks(DateTime.UtcNow.Ticks - payment.TransactionNeedRetryTimestamp) > _settings.PaymentNeedRetryTimeout)
				{
					payment.VerifyStatus = VerifyStatus.Unrecoverable;

					Log.Info(LogCategory.Payments, "PaymentNeedRetryTimeout has expired. Marking payment as Unrecoverable.");
				}
				else
				{
					payment.VerifyStatus = VerifyStatus.NeedRetry;

					Log.Info(LogCategory.Payments, "PaymentNeedRetryTimeout has not yet expired. Marking payment as NeedRetry.");
				}
			}
		}
	}
}
