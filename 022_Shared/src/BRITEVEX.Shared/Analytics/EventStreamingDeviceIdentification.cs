/*
 * Holds device identifiers for IDeviceIdentification and mirrors ten of them into event streaming.
 * Each mirrored setter stores the value and then calls SetVariable with a fixed key beginning with
 * '#', so the streamed variable follows the last value set. Udid, Guid, IMEI and SerialNumber are
 * plain auto-properties that are never forwarded. Reading a mirrored property returns its backing
 * field and makes no streaming call.
 */
using EventStreaming;
using BRITEVEX.Shared.API.Model.Auth;

namespace BRITEVEX.Shared.Analytics
{
    public class EventStreamingDeviceIdentification : IDeviceIdentification
    {
        /// <summary>
        /// Target of every SetVariable call; it is set once in the constructor.
        /// </summary>
        private readonly IEventStreaming _eventStreaming;

        /// <summary>
        /// Backing fields for the mirrored properties; each holds the value last passed to
        /// SetVariable.
        /// </summary>
        private string _idForVendor;
        private string _idVendor;
        private string _idForAdvertiser;
        private string _idAdvertiser;
        private string _advertisingId;
        private string _androidId;
        private string _carrier;
        private string _macAddress;
        private string _oUid;
        private string _packageSpecificToken;

        public string Udid { get; set; }

        public string Guid { get; set; }

        public string IMEI { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Analitycs purposes
        /// </summary>
        public string IdForVendor { get { return _idForVendor; } set { _idForVendor = value; _eventStreaming.SetVariable("#id_for_vendor", _idForVendor); } }
        /// <summary>
        /// Each setter forwards null and repeated values as well, because nothing is compared
        /// before SetVariable runs.
        /// </summary>
        public string IdVendor { get { return _idVendor; } set { _idVendor = value; _eventStreaming.SetVariable("#id_vendor", _idVendor); } }
        public string IdForAdvertiser { get { return _idForAdvertiser; } set { _idForAdvertiser = value; _eventStreaming.SetVariable("#id_for_advertiser", _idForAdvertiser); } }
        public string IdAdvertiser { get { return _idAdvertiser; } set { _idAdvertiser = value; _eventStreaming.SetVariable("#id_advertiser", _idAdvertiser); } }
        public string AdvertisingId { get { return _advertisingId; } set { _advertisingId = value; _eventStreaming.SetVariable("#advertising_id", _advertisingId); } }
        public string AndroidId { get { return _androidId; } set { _androidId = value; _eventStreaming.SetVariable("#android_id", _androidId); } }
        public string Carrier { get { return _carrier; } set { _carrier = value; _eventStreaming.SetVariable("#carrier", _carrier); } }
        public string MacAddress { get { return _macAddress; } set { _macAddress = value; _eventStreaming.SetVariable("#mac_address", _macAddress); } }
        public string OUid { get { return _oUid; } set { _oUid = value; _eventStreaming.SetVariable("#ouid", _oUid); } }
        public string PackageSpecificToken { get { return _packageSpecificToken; } set { _packageSpecificToken = value; _eventStreaming.SetVariable("#package_specific_token", _packageSpecificToken); } }

        public EventStreamingDeviceIdentification(IEventStreaming eventStreaming)
        {
            _eventStreaming = eventStreaming;
        }
    }
}
