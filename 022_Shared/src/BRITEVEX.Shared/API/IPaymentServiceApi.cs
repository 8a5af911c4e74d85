/*
 * Payment transaction contract: a session token call, plus status and update calls in two
 * generations, where the V3 calls return the V3 DTO. The update calls take a caller timeout.
 * UpdateTransactionV3 defaults paymentTypeId to 1, and UpdateInternalTransaction needs only an id
 * and a timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;

namespace BRITEVEX.Shared.API
{
    public interface IPaymentServiceApi
    {
        Task<SessionTokenResponse> GetSessionToken();

        Task<ApiResponse<TransactionStatusResponseDto>> GetTransactionStatus(string transactionId);

        Task<ApiResponse<TransactionStatusResponseDto>> UpdateTransaction(string transactionId, PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout);

        Task<ApiResponse<TransactionStatusResponseDtoV3>> GetTransactionStatusV3(string transactionId);

        Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateTransactionV3(string transactionId, PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout, int paymentTypeId = 1);

        Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateInternalTransaction(string transactionId, TimeSpan timeout);
    }
}
