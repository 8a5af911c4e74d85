/*
 * Builds device identifiers for server requests: a stored, scrambled UDID, the telephony device
 * ID, the Android ID and the carrier name. The UDID is worked out once and written to the app
 * settings. It comes from the hardware serial, then the Android ID, then the app's generated GUID,
 * whichever first passes the checks. A leading digit records which source was used. The device ID
 * and carrier are cached in fields only after a non-null value has been read. Subclasses can
 * extend FillIdentificationAsync.
 */
using System.Text;
using System.Threading.Tasks;
using SYDENOR.Common.Env;
using Android.Content;
using System.Globalization;
using Android.Provider;
using Android.Telephony;
using Android.OS;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Settings.Player;
using XLog;

namespace BRITEVEX.Android.Common
{
	public abstract class AndroidIdServiceBase : IIdService
	{
	    protected static readonly Logger Log = LogManager.Default.GetLogger("IdService");

	    /// <summary>
	    /// Either source is rejected when it equals its listed value.
	    /// </summary>
	    private const string BLACK_LIST_SERIAL_NUMBER = "0123456789abcdef";
	    private const string BLACK_LIST_ANDRID_ID = "9774d56d682e549c";

	    private const string SERIAL_NO = "1";
	    private const string ANDROID_ID = "2";
	    private const string GENERATED_ID = "3";

	    private readonly IDeviceInfo _deviceInfo;
		protected readonly Context Context;
	    private readonly AppSettings _appSettings;

	    protected AndroidIdServiceBase(Context context, IDeviceInfo deviceInfo, AppSettings appSettings)
	    {
	        _appSettings = appSettings;
            Context = context;
	        _deviceInfo = deviceInfo;
	    }

        public virtual async Task FillIdentificationAsync(IDeviceIdentification identification)
	    {
	        // GetUdid runs first and may write the UDID into the app settings on its first call.
	        identification.Udid = GetUdid();
	        identification.OUid = GetImei();
	        identification.AndroidId = _deviceInfo.DeviceUniqueIdentifier;
            identification.Carrier = GetCarrier();
	    }

		private string _imei;
		public string GetImei()
		{
			// A null manager or null value leaves the cache empty, so the lookup is tried again on
			// the next call.
			if (_imei == null) {
				var telephonyManager = Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
				if (telephonyManager != null) {
					_imei = telephonyManager.DeviceId;
				}
			}
			return _imei;
		}

		private string _carrier;
		public string GetCarrier()
		{
			if (_carrier == null) {
				var telephonyManager = Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
				if (telephonyManager != null) {
					_carrier = telephonyManager.NetworkOperatorName;
				}
			}
			return _carrier;
		}

	    private string GetUdid()
	    {
	        // Once the settings hold a UDID, the serial, Android ID and GUID are no longer
	        // consulted.
	        if (_appSettings.Udid.GetValueOrDefault() == null)
	        {
                string udid;
                var androidId = Settings.Secure.GetString(Context.ContentResolver, Settings.Secure.AndroidId);
                
                var serialNo = Build.Serial;
                // A serial must be non-empty and at least 10 characters, and is compared
                // case-insensitively to the listed value; otherwise the Android ID gets the same
                // checks, except its comparison is case-sensitive.
                if (!string.IsNullOrEmpty(serialNo) && serialNo.Length >= 10 && serialNo.ToLower() != BLACK_LIST_SERIAL_NUMBER)
                {
                    var value = EncryptUDID(serialNo);
                    udid = SERIAL_NO + value;
                }
                else if (!string.IsNullOrEmpty(androidId) && androidId.Length >= 10 && androidId != BLACK_LIST_ANDRID_ID)
                {
                    var value = EncryptUDID(androidId);
                    udid = ANDROID_ID + value;
                }
                else
                {
                    var value = EncryptUDID(_appSettings.Guid);
                    udid = GENERATED_ID + value;
                }

                // Persisting here makes every later call, and CalculateFootprint, return the same
                // value.
                _appSettings.Udid.Value = udid;
	        }
	        return _appSettings.Udid;

	    }

	    private string EncryptUDID(string value)
	    {
	        var result = new StringBuilder();
	        // The output always has the input's length: each hex digit becomes one hex digit and
	        // every other character is only uppercased.
	        value = value.ToUpper();
	        for (int i = 0; i < value.Length; i++)
	        {
	            var ch = value[i];
	            if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F'))
	            {
	                var j = int.Parse(ch.ToString(), NumberStyles.HexNumber);
	                // The digit's position is added mod 16, and then the two bit pairs swap places
	                // with fixed XORs. For '0' at index 0, j=0 gives (0^2)|(1<<2)=6; for 'A' at
	                // index 1, j=11 gives (2^2)|(2<<2)=8.
	                j = (j + i) & 0x0F;
	                j = (j >> 2) ^ 2 | ((j & 3) ^ 1) << 2;
	                var x = j.ToString("X");
	                result.Append(x.ToUpper());
	            }
	            else
	            {
	                result.Append(char.ToUpper(ch));
	            }
	        }
	        return result.ToString();
	    }

        public string CalculateFootprint()
        {
            // Reading the UDID here may also create and store it.
            return $"udid={GetUdid()}";
        }
	}
}
