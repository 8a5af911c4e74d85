/*
 * Contract for checking Google Play Services availability and reading the advertising id together
 * with its limit-ad-tracking flag.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Android.Common.Google
{
	public interface IGooglePlayServices
	{
		bool IsLimitAdTrackingEnabled { get; }
		Task<GoogleAdvertisingIdInfo> GetAdvertisingIdInfo();
		int IsGooglePlayServicesAvailable();
		bool CheckAvailability();
	}
}
