/*
 * Holds fixed settings for the AdX connection, filled once in the constructor. Only the app name
 * and client id come from dynamic config. NoAndroidId depends on the device vendor, and every
 * other flag is fixed.
 */
using DynamicConfig;

namespace BRITEVEX.Android.Common.Adx
{
    public class AdxConnectSettings
    {
        public readonly string AppName;
        public readonly string ClientId;

        public readonly bool Update;

        public readonly bool NoAndroidId;
        public readonly bool NoMacAddress;
        public readonly bool NoImei;
        public readonly bool NoSerialId;

        public readonly bool SendFingerprint;

        public readonly bool UseQaServer;
        public readonly string QaServerHost = "testing.ad-x.co.uk";
        public readonly string ProdServerHost = "apps.ad-x.co.uk";

        public readonly bool UseHttps;

        /// <summary>
        /// The values read with config.Get for the two keys are stored unchecked, so a missing key
        /// leaves whatever Get returns.
        /// </summary>
        public AdxConnectSettings(IDynamicConfig config, AndroidDeviceInfo deviceInfo)
        {
            AppName = config.Get<string>("adx:app_name");
            ClientId = config.Get<string>("adx:client_id");

            Update = false;

            // NoAndroidId is true only when the vendor type equals this exact string; the
            // comparison is ordinal and case-sensitive.
            NoAndroidId = deviceInfo.VendorType == "Google";
            NoMacAddress = true;
            NoImei = false;
            NoSerialId = false;

            SendFingerprint = true;

            UseQaServer = false;

            UseHttps = false;
        }
    }
}
