/*
 * Base record for one payment, with subclasses choosing the purchase type; it carries product,
 * purchase data, verification result, and optional error and warning codes with text. Each
 * instance gets a fresh identifier when constructed. GetValidationValues passes on the purchase's
 * own values, or an empty dictionary when there is no purchase. ToString builds a one-line
 * summary, adding the error and warning parts only when their codes are not None.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace InAppPurchases
{
    public abstract class PaymentBase<TPurchase> where TPurchase : Purchase
    {
        public string PaymentId;

        public string ProductName;

        public TPurchase Purchase;

        public long PurchaseTimestamp;

        public VerifyStatus VerifyStatus;

        public PaymentError Error;

        public string ErrorDescription;

        public PaymentWarning Warning;

        public string WarningDescription;


        protected PaymentBase()
        {
            // The "N" format yields 32 hex digits with no hyphens; the public field can still be
            // overwritten afterwards.
            this.PaymentId = Guid.NewGuid().ToString("N");
        }

        public virtual IDictionary<string, string> GetValidationValues()
        {
            if (this.Purchase == null)
            {
                // A new empty dictionary on each call, so callers get no null here when Purchase
                // is unset.
                return new Dictionary<string, string>();
            }

            return this.Purchase.GetValues();
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("ProductName: {0}", this.ProductName);
            builder.AppendFormat(", VerifyStatus: {0}", this.VerifyStatus);
            builder.Append(", Purchase: [");
            if (this.Purchase != null)
            {
                builder.Append(this.Purchase);
            }
            else
            {
                builder.Append("(null)");
            }

            builder.Append("]");

            if (this.Error != PaymentError.None)
            {
                builder.AppendFormat(", Error: {0}", this.Error);
                // A description is printed only alongside a non-None code; text set while Error is
                // None is left out.
                if (!string.IsNullOrEmpty(this.ErrorDescription))
                {
                    builder.AppendFormat(", ErrorDescription: \"{0}\"", this.ErrorDescription);
                }
            }

            if (this.Warning != PaymentWarning.None)
            {
                builder.AppendFormat(", Warning: {0}", this.Warning);
                if (!string.IsNullOrEmpty(this.WarningDescription))
                {
                    builder.AppendFormat(", WarningDescription: \"{0}\"", this.WarningDescription);
                }
            }

            return builder.ToString();
        }
    }
}
