/*
 * Holds advertising-id data, and supplies an IGooglePlayServices stub that reports Play services
 * as unavailable with an empty id.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Android.Common.Google
{
	public class GoogleAdvertisingIdInfo
	{
		public string Id;
		public bool IsLimitAdTrackingEnabled;

	}

	public class GooglePlayServicesStub : IGooglePlayServices
	{
		/// <summary>
		/// One shared instance is returned on every call.
		/// </summary>
		private static readonly GoogleAdvertisingIdInfo Info = new GoogleAdvertisingIdInfo { Id = string.Empty, IsLimitAdTrackingEnabled = false };

		public bool IsLimitAdTrackingEnabled => false;

		public Task<GoogleAdvertisingIdInfo> GetAdvertisingIdInfo()
		{
			return Task.FromResult(Info);
		}

		public int IsGooglePlayServicesAvailable()
		{
			return -1;
		}

		public bool CheckAvailability()
		{
			return false;
		}
	}
}
