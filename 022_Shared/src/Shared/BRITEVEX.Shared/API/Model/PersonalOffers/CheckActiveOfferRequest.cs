/*
 * Authenticated request that checks for an active personal offer, identified by client, platform,
 * device and user fields.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class CheckActiveOfferRequest : AuthenticatedRequestBase
    {
        public BRITEVEX.Shared.Server.Model.ClientType client_type_id;
        public int platform_type_id;
        public int device_id;
        public string udid;
        public string user_sn_id;
    }
}
