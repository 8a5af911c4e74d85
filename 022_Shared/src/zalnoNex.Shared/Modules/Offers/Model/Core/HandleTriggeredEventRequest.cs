/*
 * Authenticated request reporting a fired offer trigger, with social network type, game, device
 * and user ids; offer_ids is a single string.
 */
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class HandleTriggeredEventRequest : AuthenticatedRequestBase
    {
        public TriggerType trigger_type;
        public CredentialType sn_type;
        public int game_type;
        public string offer_ids;
        public int deviceId;
        public int platform_type_id;
        public ClientType client_type_id;
        public string udid;
        public string user_sn_id;
    }
}
