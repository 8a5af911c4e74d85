/*
 * Carries six writable fields that describe a calendar event benefit, all set together by the
 * public constructor. GetSkuDataModel is not overridden, so none of these values reach the SKU
 * data. Empty leaves its strings null and numbers zero, and because the fields are writable,
 * changing them on Empty changes the shared instance.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataCalendarEventModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataCalendarEventModel Empty = new PaymentPageTemplateBenefitDataCalendarEventModel();
        public string CalendarName;
        public string Action;
        public int Amount;
        public string Position;
        public int Quantity;
        public string Feature;

        private PaymentPageTemplateBenefitDataCalendarEventModel()
        {
        }

        public PaymentPageTemplateBenefitDataCalendarEventModel(string calendarName,string action, int amount, string position, int quantity, string feature)
        {
            CalendarName = calendarName;
            Action = action;
            Amount = amount;
            Position = position;
            Quantity = quantity;
            Feature = feature;
        }
    }
}
