/*
 * Receives device ids from the id service. The vendor, advertiser and Android ids are written
 * straight into stream variables under "#"-prefixed names, while the other properties only store
 * their value on this object.
 */
using EventStreaming;
using BRITEVEX.Shared.API.Model.Auth;

namespace BRITEVEX.Shared.Analytics.EventStreaming
{
    public class EventStreamingDeviceIdentification : IDeviceIdentification
    {
        private readonly IEventStreaming _eventStreaming;

        /// <summary>
        /// Getters are private, so outside code can set these values but not read them.
        /// </summary>
        public string Udid { private get; set; }

        public string Guid { private get; set; }

        public string IdForVendor
        {
            set { _eventStreaming.SetVariable("#id_for_vendor", value); }
        }

        public string IdForAdvertiser
        {
            set { _eventStreaming.SetVariable("#id_for_advertiser", value); }
        }

        public string AndroidId
        {
            set { _eventStreaming.SetVariable("#android_id", value); }
        }

        public string Carrier { private get; set; }

        public string MacAddress { private get; set; }

        public string OUid { private get; set; }

        public EventStreamingDeviceIdentification(IEventStreaming eventStreaming)
        {
            _eventStreaming = eventStreaming;
        }
    }
}
