/*
 * Collects device, OS, app-version and memory facts for the shared IDeviceInfo contract from the
 * Android Activity it is built with. The constructor reads the package info once, and the version
 * properties reuse it. Other properties query Build, system services or the Java runtime on every
 * read. Total memory is an exception: it is read from /proc/meminfo once, on first access, through
 * a Lazy. Subclasses supply the client, server-platform, vendor and payment values.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Telephony;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;
using Java.Util;
using SYDENOR.Common.Env;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Android.Common
{
    public abstract class AndroidDeviceInfo : IDeviceInfo
    {
        #region IDeviceInfo implementation

        private readonly PackageInfo _packageInfo;
        private readonly Lazy<long> _totalMemory;
        private readonly Activity _activity;

        public abstract ClientType StandaloneClientType { get; }
        public abstract ClientType SocialNetworkClientType { get; }
        public abstract SYDENOR.Common.Model.ClientType OneConnectClientType { get; }
        public abstract ServerPlatformType ServerPlatformType { get; }
        public abstract string ServerPlatformName { get; }
        public abstract string VendorType { get; }
        public abstract PaymentMethods PaymentMethod { get; }

        protected AndroidDeviceInfo(Activity activity)
        {
	        _activity = activity;
            // PackageInfo is fetched here once, so ApplicationVersion, VersionName and VersionCode
            // never query the PackageManager again.
            _packageInfo = _activity.PackageManager.GetPackageInfo(_activity.PackageName, PackageInfoFlags.MetaData);
            // GetTotalMemory is deferred until TotalMemory is first read, and its result,
            // including a 0 from a failure, is kept for later reads.
            _totalMemory = new Lazy<long>(GetTotalMemory);
        }

		public virtual string ApplicationVersion
		{
			get { return _packageInfo.VersionName; }
		}

	    public string VersionName {
			get { return _packageInfo.VersionName; }
		}

		public int VersionCode {
			get { return _packageInfo.VersionCode; }
		}

        public string DeviceUniqueIdentifier {
			get {
                // The result comes from the secure settings provider on every read and is not
                // cached here.
                return Settings.Secure.GetString(_activity.ContentResolver, Settings.Secure.AndroidId);
			}
		}

		public string OsName {
			get {
				return "Android";
			}
		}

		public string DeviceName {
			get {
                return string.Format("{0} {1}", Build.Brand, Build.Model);
			}
		}

		public string OsVersion {
			get {
                return Build.VERSION.Release;
			}
		}

		public string Model => Build.Model;

		public string Manufacturer => Build.Manufacturer;

		/// <summary>
		/// The TelephonyManager is looked up on each read, so the value follows the current network
		/// operator.
		/// </summary>
		public string Carrier => ((TelephonyManager)_activity.GetSystemService(Context.TelephonyService)).NetworkOperatorName;

		public float ScreenDensity => _activity.Resources.DisplayMetrics.Density;

		public System.Int64 TotalMemory {
			get {
				return _totalMemory.Value;
			}
		}
        
		public long MemoryUsage
		{
			get
			{
				var runtime = Java.Lang.Runtime.GetRuntime();
				// Java heap in use is the heap currently reserved minus its free part, despite the
				// local's name.
				long available = runtime.TotalMemory() - runtime.FreeMemory();
				long used = Debug.NativeHeapAllocatedSize;
				// The sum adds the managed heap in use to the native heap allocated, in bytes.
				return available + used;
			}
		}

		public long AvailableFreeSpace
		{
			get
			{
				return int.MaxValue;
			}
		}

		public double TimeZoneOffset {
			get {
				var tz = Java.Util.TimeZone.Default;
				if (tz != null) {
					// GetOffset takes the current instant, so daylight saving is included;
					// milliseconds are divided by 3,600,000 to give hours, e.g. 19,800,000 ms
					// gives 5.5.
					return tz.GetOffset(new Date().Time) / (60 * 60 * 1000f);
				}
				return 0d;
			}
		}

		public virtual bool NeedHDResources {
			get {
				return false;
			}
		}

		public virtual bool IsLimitAdTrackingEnabled
		{
			get
			{
				return false;
			}
		}

		public PlatformType PlatformType
		{
			get
			{
				return PlatformType.Android;
			}
		}

	    public virtual PoPlatformType PoPlatformType
	    {
		    get
		    {
			    return PoPlatformType.Google;
		    }
	    }

		public DeviceType HardwareDeviceType
		{
			get
			{
				var telephony = (TelephonyManager)_activity.GetSystemService(Context.TelephonyService);
				// A device that reports no phone radio is classed as a tablet; any phone type
				// makes it Mobile.
				if (telephony.PhoneType == PhoneType.None)
				{
					return DeviceType.Tablet;
				}
				return DeviceType.Mobile;
			}
		}

		public DeviceType ResourcesDeviceType
		{
			get
			{
				return DeviceType.Mobile;
			}
		}

        public virtual string[] PlatformConfigPrefixes
        {
            get { return new [] { "Android" }; }
        }

        private long GetTotalMemory ()
        {
            try {
                using (var reader = new Java.IO.RandomAccessFile ("/proc/meminfo", "r")) {
                    // Only the first meminfo line is read and all its digits are kept; "MemTotal:
                    // 2048000 kB" gives 2048000 * 1024 bytes.
                    return long.Parse (new string (reader.ReadLine ().Where (char.IsDigit).ToArray ())) * 1024;
                }
            } catch {
                // Any failure, such as a missing file or no digits to parse, yields 0.
                return 0;
            }
        }

		#endregion
    }
}
