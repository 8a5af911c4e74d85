/*
 * Wraps one transaction-status API response in a flat set of strings for reporting a purchase
 * verification. Both constructors copy the request URI and query, the HTTP status code and the raw
 * body first, since these come from the HTTP layer and exist even when the body can't be parsed.
 * They then try to read the parsed status and message; if that fails with an AppException,
 * placeholder values are stored instead of the exception spreading to the caller.
 */
using ApiCommunication.Network;
using Core;
using Newtonsoft.Json;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using XLog;

namespace BRITEVEX.Shared.Payments.Model
{
	public class VerifyPurchaseInfo : IVerifyPurchaseInfo
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(VerifyPurchaseInfo));
		private readonly string _uri;
		private readonly string _query;
		private readonly string _statusCode;
		private readonly string _response;
		private readonly string _transactionStatus;
		private readonly string _transactionMessage;

		public VerifyPurchaseInfo(ApiResponse<TransactionStatusResponseDto> apiResponse)
		{
			_uri = apiResponse.HttpResponse.Request.Uri;
			_query = apiResponse.HttpResponse.Request.Query;
			// Absent status code becomes an empty string; otherwise the numeric code is stored,
			// for example 404 becomes "404".
			_statusCode = apiResponse.HttpResponse.StatusCode.HasValue ? 
				((int)apiResponse.HttpResponse.StatusCode.Value).ToString() : string.Empty;
			_response = apiResponse.HttpResponse.GetResultSafe() ?? string.Empty;

			try
			{
				// Status is stored as returned, while a null message becomes an empty string.
				var data = apiResponse.GetResult().Data;
				_transactionStatus = data.status;
				_transactionMessage = data.message ?? string.Empty;
			}
			catch (AppException e)
			{ 
				Log.Info("Can't get data from response", e);
				_transactionStatus = string.Empty;
				_transactionMessage = "Response is (null)";
			}
		}
        
		/// <summary>
		/// Same capture steps as the other constructor, for the V3 DTO, but a parse failure is not
		/// logged.
		/// </summary>
		public VerifyPurchaseInfo(ApiResponse<TransactionStatusResponseDtoV3> apiResponse)
		{
			_uri = apiResponse.HttpResponse.Request.Uri;
			_query = apiResponse.HttpResponse.Request.Query;
			_statusCode = apiResponse.HttpResponse.StatusCode.HasValue ? 
				((int)apiResponse.HttpResponse.StatusCode.Value).ToString() : string.Empty;
			_response = apiResponse.HttpResponse.GetResultSafe() ?? string.Empty;

			try
			{
				var data = apiResponse.GetResult().Data;
				_transactionStatus = data.status;
				_transactionMessage = data.message ?? string.Empty;
			}
			catch (AppException)
			{ 
				_transactionStatus = string.Empty;
				_transactionMessage = "Response is (null)";
			}
		}

		public string Uri => _uri;

		public string Query => _query;

		public string StatusCode => _statusCode;

		public string Response => _response;

		public string TransactionStatus => _transactionStatus;

		public string TransactionMessage => _transactionMessage;
	}
}
