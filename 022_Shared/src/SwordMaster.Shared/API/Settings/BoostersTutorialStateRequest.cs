/*
 * Request payloads for reading and updating the boosters tutorial state; both send the base's
 * fixed saverType, and only the update adds data.
 */
using BRITEVEX.Shared.API.Model;


namespace BRITEVEX.Shared.API.Settings
{
    public class BoostersTutorialStateRequestBase : AuthenticatedRequestBase
    {
        public readonly string saverType = "EXTRAS_TUTORIAL";
    }

    public class GetBoostersTutorialStateRequest : BoostersTutorialStateRequestBase
    {
    }

    public class UpdateBoostersTutorialStateRequest : BoostersTutorialStateRequestBase
    {
        public string data;
    }
}
