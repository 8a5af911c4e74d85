/*
 * Authenticated purchase request for an offer, with receipt, product, platform and device details;
 * language defaults to "en". Through IDeviceIdentification, only AndroidId, Carrier and OUid are
 * stored. The Udid, Guid, IdForVendor, IdForAdvertiser and MacAddress setters drop their values.
 * So the udid and guid fields, and any others, have to be assigned directly.
 */
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class PurchaseOfferRequest : AuthenticatedRequestBase, IDeviceIdentification
    {
        public string language = "en";

        public int purchase_type;
        public string transaction_token;
        public string receipt_data;
        public string product_id;
        public TransactionSourceType transaction_source_type_id;
        public int in_app_message_id;
        public PoPlatformType platform_type_id;
        public string udid;
        public long offer_id;
        public int device_id;
        public int tz;
        public string os;
        public string device;
        public string ver;
        public string carrier;
        public ClientType client_type_id;

        public string user_sn_id;
        public string guid;

        public string android_id;

        public string o_uid;

        string IDeviceIdentification.Udid
        {
            // Dropped value: the public udid field stays unchanged unless assigned directly.
            set { }
        }

        string IDeviceIdentification.Guid
        {
            set { }
        }

        string IDeviceIdentification.IdForVendor
        {
            set { }
        }

        string IDeviceIdentification.IdForAdvertiser
        {
            set { }
        }

        string IDeviceIdentification.AndroidId
        {
            set { android_id = value; }
        }

        string IDeviceIdentification.Carrier
        {
            set { carrier = value; }
        }

        string IDeviceIdentification.MacAddress
        {
            set { }
        }

        string IDeviceIdentification.OUid
        {
            set { o_uid = value; }
        }
    }
}
