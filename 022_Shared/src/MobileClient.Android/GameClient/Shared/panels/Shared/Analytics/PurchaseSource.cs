/*
 * Describes where a purchase came from as a type plus a string form; GenericPurchaseSource wraps
 * any PurchaseSourceType.
 */
using System;
using BRITEVEX.Shared.API.Model.Notification;

namespace BRITEVEX.Shared.Analytics
{
    public abstract class PurchaseSourceBase
    {
        public abstract PurchaseSourceType Type { get; }
        public abstract string AsString { get; }
    }

    public class GenericPurchaseSource : PurchaseSourceBase
    {
        private readonly PurchaseSourceType _type;

        public GenericPurchaseSource(PurchaseSourceType type)
        {
            _type = type;
        }

        public override PurchaseSourceType Type
        {
            get { return _type; }
        }

        public override string AsString
        {
            // This uses the enum's ToString, so a defined value yields its member name and an
            // undefined value yields its number.
            get { return _type.ToString(); }
        }
    }
}
