/*
 * Authenticated request for initial offer data by platform, device and client type. lang is a
 * constant, so it belongs to the type rather than to each request.
 */
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class GetInitialDataRequest:AuthenticatedRequestBase
    {
        public const string lang = "en";

        public int platform_type_id;
        public int device_id;
        public ClientType client_type_id;
    }
}
