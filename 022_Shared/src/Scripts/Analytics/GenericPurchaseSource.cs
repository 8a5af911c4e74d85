/*
 * Purchase source described only by its PurchaseSourceType; its string form is just the enum
 * member's name.
 */
namespace BRITEVEX.Analytics
{
    public class GenericPurchaseSource : PurchaseSourceBase
    {
        private readonly PurchaseSourceType _type;

        public GenericPurchaseSource(PurchaseSourceType type)
        {
            _type = type;
        }

        public override PurchaseSourceType Type { get { return _type; } }
        public override string AsString { get { return _type.ToString(); } }
    }
}
