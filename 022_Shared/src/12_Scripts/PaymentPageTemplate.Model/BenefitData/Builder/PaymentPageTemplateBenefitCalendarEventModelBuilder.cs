/*
 * Maps a calendar event benefit DTO onto a model by copying six of its fields unchanged: calendar
 * name, action, amount, position, quantity and feature. The builder answers only for the
 * AddCalendarEvent SKU. It logs an error and returns the model's Empty instance when the DTO is
 * null or of some other type.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCalendarEventModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitCalendarEventModelBuilder));

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.AddCalendarEvent;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            var benefitDataCalendarEventBenefitDto = benefitDataDto as PaymentPageTemplateCalendarEventBenefitDto;

            // No field is range-checked here, so a negative amount or quantity is passed through
            // as given.
            if (benefitDataCalendarEventBenefitDto == null)
            {
                Log.Error("Can not build Calendar Event benefit model");
                return PaymentPageTemplateBenefitDataCalendarEventModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataCalendarEventModel(
                benefitDataCalendarEventBenefitDto.calendarName,
                benefitDataCalendarEventBenefitDto.action,
                benefitDataCalendarEventBenefitDto.amount,
                benefitDataCalendarEventBenefitDto.position,
                benefitDataCalendarEventBenefitDto.quantity,
                benefitDataCalendarEventBenefitDto.feature);
        }
    }
}
