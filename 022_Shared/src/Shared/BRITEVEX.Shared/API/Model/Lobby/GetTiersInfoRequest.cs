/*
 * Tier list request; its cmd is a const, so it belongs to the type and is not an instance field.
 */
namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GetTiersInfoRequest
    {
        public const string cmd = "tiers_info.do";
        public string session_id;
        public string id_for_vendor;
        public string user_sn_id;
        public string user_id;
        public string mac_address;
    }
}
