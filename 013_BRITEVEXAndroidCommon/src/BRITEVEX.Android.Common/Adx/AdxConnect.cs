/*
 * Reports an app install and later in-app events and purchases to an attribution server over HTTP
 * GET, with device and ad identifiers in the query string. Connect runs a one-time initialization
 * that builds the shared query fragments (_basePart, _fbAttributionId, _userAgent,
 * _advertiserIdPart), then sends the install request. SendEvent and SendReceipt await Connect
 * before reusing those fragments. Each server reply is scanned for tagged values that are kept in
 * private shared preferences, including a "stop" flag that skips the install request from then on.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Java.Lang;
using Java.Util;
using SYDENOR.Common.Network;
using BRITEVEX.Android.Common.Google;
using SYDENOR.Common.Utils;
using XLog;
using String = System.String;
using Exception = System.Exception;
using Random = System.Random;
using Uri = Android.Net.Uri;
using StringBuilder = Java.Lang.StringBuilder;
using BRITEVEX.Android.Common.Adx;

namespace BRITEVEX.Android.Common.Adx
{
	public class AdxConnect
	{
		public const string InstallReferralKey = "InstallReferral";
		public const string AdXPrefrencesKey = "AdXPrefrences";
		private const string TagVersion = "3.1.5";
		private const string SendTag = "SendTag";
		private const string AdXReferralKey = "AdXReferral";
		private const string AdXDlReferralKey = "AdXDLReferral";
		private const string AdXSeencountKey = "AdXSeencount";
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AdXAppTracker");
		private readonly Context _context;
		private readonly AdxConnectSettings _settings;
		private readonly IGooglePlayServices _googlePlayServices;
		private readonly HttpClientFactory _httpClientFactory;
		private readonly UserAgentProvider _userAgentProvider;
		private readonly ISharedPreferences _sharedPrefs;
		private readonly string _host;

		private Task _initializeTask;
		private Task _connectTask;

		private string _basePart;
		private string _fbAttributionId;
		private string _advertiserIdPart;
		private string _userAgent;

		public AdxConnect(Context context, AdxConnectSettings settings, IGooglePlayServices googlePlayServices, HttpClientFactory httpClientFactory, UserAgentProvider userAgentProvider)
		{
			_context = context;
			_settings = settings;
			_googlePlayServices = googlePlayServices;
			_httpClientFactory = httpClientFactory;
			_userAgentProvider = userAgentProvider;
			_sharedPrefs = _context.GetSharedPreferences(AdXPrefrencesKey, FileCreationMode.Private);
			_host = $"{(_settings.UseHttps ? "https" : "http")}://{(_settings.UseQaServer ? _settings.QaServerHost : _settings.ProdServerHost)}";
		}

		/// <summary>
		/// The first call stores the ConnectOnce task and every later call returns that same task,
		/// so the install request goes out at most once per instance; a faulted task is also handed
		/// back again.
		/// </summary>
		public Task Connect()
		{
			return _connectTask = _connectTask ?? ConnectOnce();
		}

		/// <summary>
		/// A referral stored by an earlier reply is returned without any network work; otherwise
		/// the install request is awaited so ProcessResponse can store one, and the result can
		/// still be null if the reply had no Referral tag.
		/// </summary>
		public async Task<string> GetReferral()
		{
			string referral = _sharedPrefs.GetString(AdXReferralKey, null);
			if (!string.IsNullOrEmpty(referral))
			{
				return referral;
			}
			await Connect(); // will create shared prefs with referral
			referral = _sharedPrefs.GetString(AdXReferralKey, null);
			return referral;
		}

		/// <summary>
		/// Awaiting Connect guarantees the fragments built by InitializeOnce are set before they
		/// are joined into the query. The stop flag only skips the install request, so events are
		/// still sent after it is set.
		/// </summary>
		public async Task SendEvent(string eventName, string data)
		{
			Log.Debug($"SendEvent(string eventName = {eventName}, string data = {data})");
			await Connect();

			string args = $"{_basePart}&fbattribution={_fbAttributionId}&event={eventName}&data={data}&uagent={_userAgent}&currency=&{_advertiserIdPart}";
			await Send($"{_host}/API/androidevent.php?oursecret={_settings.ClientId}&{args}");
		}

		/// <summary>
		/// Receipt data and signature are URL-encoded as UTF-8 because they are inserted as query
		/// values; the other values are inserted as they are.
		/// </summary>
		public async Task SendReceipt(string data, string receiptData, string receiptSignature)
		{
			Log.Info($"SendReceipt( string receiptData = {receiptData}, string receiptSignature = {receiptSignature}");
			await Connect();

			string args = $"{_basePart}&fbattribution={_fbAttributionId}&event=sale&data={data}&uagent={_userAgent}&currency=&receiptdata={Java.Net.URLEncoder.Encode(receiptData, "UTF-8")}&receiptsignature={Java.Net.URLEncoder.Encode(receiptSignature, "UTF-8")}&{_advertiserIdPart}";
			await Send($"{_host}/API/androidevent.php?oursecret={_settings.ClientId}&{args}");
		}

		/// <summary>
		/// Initialization runs before the stop check, so the shared fragments are filled even when
		/// the install request is skipped.
		/// </summary>
		private async Task ConnectOnce()
		{
			await Initialize();
			if (_sharedPrefs.GetString(SendTag, null) == "stop")
			{
				Log.Debug("SendTag is set to stop");
				return;
			}
			Log.Info("Install Connection");

			var pInfo = _context.PackageManager.GetPackageInfo(_context.PackageName, PackageInfoFlags.MetaData);
			string args = $"{_basePart}&clientid={_settings.ClientId}&app_version={pInfo.VersionName}&tag_version={TagVersion}&fbattribution={_fbAttributionId}&uagent={_userAgent}&update={(_settings.Update ? 1 : 0)}&{_advertiserIdPart}";

			// A stored install referral is appended as it is, so it is expected to already be in
			// "key=value" query form.
			string referral = _sharedPrefs.GetString(InstallReferralKey, null);
			if (!string.IsNullOrEmpty(referral))
			{
				args += "&" + referral;
			}

			string url = $"{_host}/atrk/andrdapp?{args}"; 
			Log.Info($"Install Connection REQUEST = {url}");
			string response = await Send(url);
			Log.Info($"Install Connection RESPONSE = {response}");
		}

		/// <summary>
		/// Every failure, including HTTP errors and ProcessResponse exceptions, is logged and
		/// turned into a null return, so callers never see an exception from sending.
		/// </summary>
		private async Task<string> Send(string url)
		{
			Log.Debug($"Sending to url = {url}");
			try
			{
				string response;
				using (HttpClient client = CreateClient())
				{
					response = await client.GetStringAsync(url);
				}
				ProcessResponse(response);
				Log.Debug($"Send completed. Response = {response}");
				return response;
			}
			catch (Exception ex)
			{
				Log.Warn("Send failed.", ex);
				return null;
			}
		}

		/// <summary>
		/// With a debugger attached, requests go through a tracing handler.
		/// </summary>
		private HttpClient CreateClient()
		{
			if (Debugger.IsAttached)
			{
				return _httpClientFactory.Create(new TracingHttpClientHandler());
			}
			return _httpClientFactory.Create();
		}

		/// <summary>
		/// Referral, DLReferral and Seencount are committed before Success is examined, so they are
		/// kept even when Success is missing or has another value.
		/// </summary>
		private void ProcessResponse(string response)
		{
			if (string.IsNullOrEmpty(response))
			{
				return;
			}

			var editor = _sharedPrefs.Edit();

			string referral = GetXmlValue(response, "Referral");
			if (referral != null)
			{
				Log.Debug($"Successfully get returned referral {referral}");
				editor.PutString(AdXReferralKey, referral);
			}

			string dlReferral = GetXmlValue(response, "DLReferral");
			if (dlReferral != null)
			{
				Log.Debug($"Successfully get returned DLreferral {dlReferral}");
				editor.PutString(AdXDlReferralKey, dlReferral);
			}

			string seencount = GetXmlValue(response, "Seencount");
			if (seencount != null)
			{
				editor.PutString(AdXSeencountKey, seencount);
			}

			editor.Commit();

			// "true" only logs; "stop" is persisted under SendTag so later ConnectOnce calls
			// return early; any other value is ignored; a missing tag logs the attribution
			// warning.
			string success = GetXmlValue(response, "Success");
			if (success != null)
			{
				if (success.Equals("true"))
				{
					Log.Info("Successfully connected to AdX site.");
					return;
				}

				if (success.Equals("stop"))
				{
					Log.Info("Successfully connected to AdX site - stopping tags from now on.");
					editor = _sharedPrefs.Edit();
					editor.PutString(SendTag, "stop");
					editor.Commit();
				}
				return;
			}
			Log.Warn("Event Connection before device attribution.");
		}

		/// <summary>
		/// The lazy match takes the first occurrence and stops at its closing tag, e.g.
		/// "&lt;Success&gt; true &lt;/Success&gt;" yields "true"; without a flag '.' does not cross
		/// a newline, so a value spanning lines returns null.
		/// </summary>
		private static string GetXmlValue(string xml, string tag)
		{
			Match m = Regex.Match(xml, $"<{tag}>(.*?)</{tag}>");
			return !m.Success ? null : m.Groups[1].Value.Trim();
		}

		/// <summary>
		/// Same caching as Connect, so the identifiers are gathered once per instance.
		/// </summary>
		private Task Initialize()
		{
			return _initializeTask = _initializeTask ?? InitializeOnce();
		}

		private async Task InitializeOnce()
		{
			string deviceId = GetDeviceId();
			string androidId = _settings.NoAndroidId ? string.Empty : Settings.Secure.GetString(_context.ContentResolver, "android_id");
			string macAddress = GetMacAddress();
			var applicationInfo = _context.PackageManager.GetApplicationInfo(_context.PackageName, PackageInfoFlags.MetaData);
			string otherstore = $"{applicationInfo.MetaData.GetString("OTHERSTORE")}";
			string storeAppId = $"{applicationInfo.MetaData.GetString("STOREAPPID")}";
			// The values are inserted without URL encoding.
			_basePart = $"udid={deviceId}&androidID={androidId}&macAddress={macAddress}&type={otherstore}&storeAppID={storeAppId}&device_name={Build.Model}&device_type={"android"}&os_version={Build.VERSION.Release}&country_code={Locale.Default.Country}&language={Locale.Default.Language}&app_id={_settings.AppName}";

			_fbAttributionId = null;
			// Only an exception triggers the second attempt; a query that finds no row returns
			// null and breaks out at once.
			for (int i = 0; i < 2; i++)
			{
				try
				{
					_fbAttributionId = GetFacebookAttributionId();
					break;
				}
				catch (Exception ex)
				{
					Log.Warn($"Failed to retrieve facebook attribution id", ex);
					Log.Warn("Retrying...");
				}
			}

			// A missing id is sent as the literal text "null" rather than an empty value.
			if (string.IsNullOrEmpty(_fbAttributionId))
			{
				_fbAttributionId = "null";
			}

			if (_settings.SendFingerprint)
			{
				_userAgent = await _userAgentProvider.GetUserAgent();
			}
			else
			{
				_userAgent = string.Empty;
			}
			
			// The Limit Ad Tracking flag is lowercased, e.g. True becomes "true".
			var advertisingIdInfo = await _googlePlayServices.GetAdvertisingIdInfo();
			_advertiserIdPart = $"idfa={advertisingIdInfo.Id}&isLAT={advertisingIdInfo.IsLimitAdTrackingEnabled.ToString().ToLowerInvariant()}";
		}

		/// <summary>
		/// With NoMacAddress set, the macAddress parameter is sent empty.
		/// </summary>
		private String GetMacAddress()
		{
			if (_settings.NoMacAddress)
			{
				return string.Empty;
			}
			else
			{
				var wifiManager = (WifiManager)_context.GetSystemService(Context.WifiService);

				return wifiManager.ConnectionInfo.MacAddress;
			}
		}

		/// <summary>
		/// Sources are tried in order: the DEVICE_ID metadata value, the telephony device id unless
		/// NoImei, the build serial unless NoSerialId, and finally a generated id kept in
		/// preferences.
		/// </summary>
		private String GetDeviceId()
		{
			//Meta data tag overrides the lib default
			var applicationInfo = _context.PackageManager.GetApplicationInfo(_context.PackageName, PackageInfoFlags.MetaData);
			string metaDeviceId = applicationInfo.MetaData.GetString("DEVICE_ID");
			if (!string.IsNullOrEmpty(metaDeviceId))
			{
				return metaDeviceId;
			}

			try
			{
				string deviceId;

				//IMEI
				if (_settings.NoImei)
				{
					deviceId = null;
				}
				else
				{
					var telephonyManager = (TelephonyManager)_context.GetSystemService(Context.TelephonyService);
					// A missing telephony service leaves deviceId null, so the serial id is tried
					// next.
					deviceId = telephonyManager?.DeviceId;
				}

				//Serial ID
				if (!_settings.NoSerialId && deviceId == null)
				{
					// Build.SERIAL does not work for VERSION_CODES lower than 9
					if (((int)Build.VERSION.SdkInt) < 9)
					{
						Log.Warn("Serial ID not available on SDK " + (int)Build.VERSION.SdkInt);
					}
					else
					{
						Log.Debug("Using Serial ID.");
						deviceId = Build.Serial;
					}
				}

				//Check device id validity
				bool createFakeDeviceId = false;
				// Null, empty, all-zero or "0" ids are replaced by the generated id.
				if (deviceId == null)
				{
					Log.Warn("Device id is null.");
					createFakeDeviceId = true;
				}
				else if (deviceId.Length == 0 || deviceId.Equals("000000000000000") || deviceId.Equals("0"))
				{
					Log.Warn("Device id is empty or an emulator.");
					createFakeDeviceId = true;
				}
				else
				{
					deviceId = deviceId.ToLowerInvariant();
					//lowercase, because the same device id's can come back with both uppercase and lowercase latin chars and they should give the same sha1
					//ex:121212121212abc and 121212121212ABC would be two different sha1's                 
				}

				// The generated id is reused from preferences when present, so it stays the same
				// across launches.
				if (createFakeDeviceId)
				{
					deviceId = _sharedPrefs.GetString("emulatorDeviceId", null);
					if (string.IsNullOrEmpty(deviceId))
					{
						// "ADXID" plus 16 random characters gives 21, matching the builder's
						// capacity.
						var stringBuilder = new StringBuilder(21);
						stringBuilder.Append("ADXID");
                        
						var rand = new Random();
						const string charMatrix = "1234567890abcdefghijklmnopqrstuvw";
						for (int i = 0; i < 16; i++)
						{
							stringBuilder.Append(charMatrix[rand.Next(30)]);
						}

						deviceId = stringBuilder.ToString();
						var editor = _sharedPrefs.Edit();
						editor.PutString("emulatorDeviceId", deviceId);
						editor.Commit();
					}
				}

				return deviceId;
			}
			catch (Exception ex)
			{
				Log.Warn("Error getting deviceID.", ex);
				return null;
			}
		}

		/// <summary>
		/// Reads the "aid" column of the first row from the content provider; a null cursor or no
		/// rows gives null.
		/// </summary>
		private string GetFacebookAttributionId()
		{
			using (ICursor c = _context.ContentResolver.Query(AttributionIdContentUri, FacebookAttributionSelection, null, null, null))
			{
				if (c != null && c.MoveToFirst())
				{
					return c.GetString(c.GetColumnIndex("aid"));
				}
			}

			return null;
		}

		private static readonly Uri AttributionIdContentUri = Uri.Parse("content://com.facebook.katana.provider.AttributionIdProvider");
		private static readonly string[] FacebookAttributionSelection = 
		{
			"aid"
		};
	}
}
