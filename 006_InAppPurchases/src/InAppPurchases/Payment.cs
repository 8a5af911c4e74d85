/*
 * Payment for a product with typed purchase data and extra data. It implements IPayment explicitly
 * by forwarding each interface member to the matching public member, some of which come from
 * PaymentBase.
 */
namespace InAppPurchases
{
    public class Payment<TPurchase, TExtra> : PaymentBase<TPurchase>, IPayment<TExtra>
        where TPurchase : Purchase
        where TExtra : class, new()
    {
        public TExtra Extra;

        public bool IsRecovery;

        public Payment(string productName, TExtra extra)
        {
            ProductName = productName;
            // A null extra is replaced by a new TExtra, which the new() constraint allows, so
            // Extra starts out non-null.
            Extra = extra ?? new TExtra();
        }

        public PurchaseType PurchaseType
        {
            // Reports Unknown until a purchase is attached.
            get { return Purchase != null ? Purchase.PurchaseType : PurchaseType.Unknown; }
        }

        public override string ToString()
        {
            // Appends Extra through its own ToString, wrapped in brackets, to the base text.
            return base.ToString() + ", Extra: [" + Extra + "]";
        }

        string IPayment<TExtra>.ProductName { get { return ProductName; } }
        Purchase IPayment<TExtra>.Purchase { get { return Purchase; } }
        TExtra IPayment<TExtra>.Extra { get { return Extra; } }
        VerifyStatus IPayment<TExtra>.VerifyStatus { get { return VerifyStatus; } set { VerifyStatus = value; } }
        PaymentError IPayment<TExtra>.Error { get { return Error; } set { Error = value; } }
        string IPayment<TExtra>.ErrorDescription { get { return ErrorDescription; } set { ErrorDescription = value; } }
        PaymentWarning IPayment<TExtra>.Warning { get { return Warning; } set { Warning = value; } }
    }
}
