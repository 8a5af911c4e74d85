/*
 * Base type that exposes a purchase source's type and its string form.
 */
namespace BRITEVEX.Analytics
{
	public abstract class PurchaseSourceBase
	{
		public abstract PurchaseSourceType Type { get; }
		public abstract string AsString { get; }
	}
}
