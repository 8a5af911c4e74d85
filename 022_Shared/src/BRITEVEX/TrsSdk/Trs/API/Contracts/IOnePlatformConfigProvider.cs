/*
 * Declares two read-only strings: a platform id and a currency.
 */
namespace BRITEVEX.Trs.API.Contracts
{
    public interface IOnePlatformConfigProvider
    {
	    string PlatformId { get; }
	    string Currency { get; }
    }
}
