/*
 * Purchase source for in-app purchases that carries a name. AsString joins type and name, so a
 * name of "pack" gives "InApp-pack".
 */
namespace BRITEVEX.Analytics
{
    public class InAppPurchaseSource : PurchaseSourceBase
    {
        public readonly string Name;

        public InAppPurchaseSource(string name)
        {
            Name = name;
        }

        public override PurchaseSourceType Type { get { return PurchaseSourceType.InApp; } }
        public override string AsString { get { return Type + "-" + Name; } }
    }
}
