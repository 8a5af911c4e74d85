/*
 * Coins animation styles; Default is zero, so it is the default value.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
	public enum CoinsAnimType
	{
		Default,
		Facelift
	}
}
