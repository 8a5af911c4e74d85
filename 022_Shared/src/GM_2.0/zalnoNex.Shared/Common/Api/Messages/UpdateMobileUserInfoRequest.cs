/*
 * Authenticated request with the fixed command "UPDATE_MOBILE_USER_INFO" and device identifiers in
 * snake_case fields. Device identification is implemented with explicit, write-only setters that
 * copy into those fields. They are reachable only through an IDeviceIdentification reference.
 */
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Auth;

namespace BRITEVEX.Shared.API
{
    public class UpdateMobileUserInfoRequest : AuthenticatedRequestBase, IDeviceIdentification
    {
        public readonly string cmd = "UPDATE_MOBILE_USER_INFO";

        public string udid;
        public string guid;

        public string id_for_vendor;
        public string identifier_for_advertising;
        public string mac_address;
        public string o_uid;
        public string android_id;
        /// <summary>
        /// vendor_id and supplier_id have no interface setter and must be assigned directly.
        /// </summary>
        public string vendor_id;
        public string supplier_id;

        string IDeviceIdentification.Udid
        {
            set { udid = value; }
        }

        string IDeviceIdentification.Guid
        {
            set { guid = value; }
        }

        string IDeviceIdentification.IdForVendor
        {
            set { id_for_vendor = value; }
        }

        string IDeviceIdentification.IdForAdvertiser
        {
            set { identifier_for_advertising = value; }
        }

        string IDeviceIdentification.AndroidId
        {
            set { android_id = value; }
        }

        string IDeviceIdentification.Carrier
        {
            // The carrier value is discarded; this request has no carrier field.
            set { }
        }

        string IDeviceIdentification.MacAddress
        {
            set { mac_address = value; }
        }

        string IDeviceIdentification.OUid
        {
            set { o_uid = value; }
        }
    }
}
