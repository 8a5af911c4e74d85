/*
 * Base payload holding game type and subtype ids plus the caller's session identity, which the
 * other Nre request classes extend.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class NreRequestObject
    {
        public int gameTypeId;
        public int gameSubTypeId;
        public SessionInfo sessionInfo;
    }
}
