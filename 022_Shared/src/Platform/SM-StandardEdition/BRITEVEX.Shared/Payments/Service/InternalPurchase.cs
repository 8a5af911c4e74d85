/*
 * Describes a purchase made from an internal balance. It always reports itself valid, has no
 * unique keys and no values, and reports whichever purchase type its creator stored in
 * InternalPurchaseType.
 */
using System.Collections.Generic;
using InAppPurchases;

namespace BRITEVEX.Shared.Payments.Service
{
    public class InternalPurchase : Purchase
    {
        public InAppPurchases.PurchaseType InternalPurchaseType;

        public override bool IsValid => true;
        public override InAppPurchases.PurchaseType PurchaseType => InternalPurchaseType;

        public override string[] GetUniqueKeys()
        {
            return new string[0];
        }

        public override IDictionary<string, string> GetValues()
        {
            return new Dictionary<string, string>();
        }
    }
}
