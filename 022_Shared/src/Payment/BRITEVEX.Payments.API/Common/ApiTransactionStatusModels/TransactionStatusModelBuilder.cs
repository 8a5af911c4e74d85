/*
 * Maps transaction status response DTOs into ITransactionStatusModel instances. Build copies a
 * flat DTO field for field into TransactionStatusModel. BuildV3 logs the nested V3 DTO,
 * substitutes defaults for missing sections and wraps it in TransactionStatusModelV3. Both methods
 * expect a non-null DTO, as their annotations state.
 */
using JetBrains.Annotations;
using SYDENOR.Common.Logging;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using XLog;

namespace BRITEVEX.Payments.API.Model.TransactionStatus
{
    public class TransactionStatusModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TransactionStatusModelBuilder");

        public ITransactionStatusModel Build([NotNull] TransactionStatusResponseDto dto)
        {
            // Arguments must follow the constructor order exactly, including paymentPageId before
            // transactionSourceTypeId; many neighbouring values are ints, so a swap would compile
            // and misassign silently.
            ITransactionStatusModel transactionStatusResult = new TransactionStatusModel(
                dto.status,
                dto.transactionTicket,
                dto.message,
                dto.additionalInfo,
                dto.purchaseSpecificInfo,
                dto.paymentPageTypeId,
                dto.cost,
                dto.userId,
                dto.srPoints,
                dto.skuId,
                dto.paymentPageAttributeId,
                dto.paymentOptionId,
                dto.paymentPageId,
                dto.transactionSourceTypeId);

            return transactionStatusResult;
        }

        public ITransactionStatusModel BuildV3([NotNull] TransactionStatusResponseDtoV3 dto)
        {
            // The nested objects are interpolated through their ToString, which for these classes
            // without overrides gives the type name; a null section appears as empty text.
            Log.Info(LogCategory.Payments, $"Building V3 with status {dto.status}, message {dto.message}, transactionInfo {dto.transactionInfo} and additionalInfo {dto.additionalInfo}");

            // Missing top-level sections are replaced with fresh defaults, so V3 getters that read
            // through transactionInfo do not meet a null transactionInfo.
            var transactionInfo = dto.transactionInfo ?? new TransactionInfo();
            var additionalInfo = dto.additionalInfo ?? new TransactionAdditionalInfo();

            ITransactionStatusModel transactionStatusResult = new TransactionStatusModelV3(
                dto.status,
                dto.message,
                transactionInfo,
                additionalInfo);

            return transactionStatusResult;
        }
    }
}
