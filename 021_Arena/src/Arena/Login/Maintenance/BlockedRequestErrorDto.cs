/*
 * Holds the blocked-request payload: a service map and a support id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Login.Maintenance
{
    public class BlockedRequestErrorDto
    {
        public Dictionary<string, object> service;
        public string SupportId;
    }
}
