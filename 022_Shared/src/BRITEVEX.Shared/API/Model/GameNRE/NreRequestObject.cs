namespace BRITEVEX.Shared.API.Model.GameNRE
{
    // What every NRE request object carries: the machine and the session.
    public class NreRequestObject
    {
        public int gameTypeId;
        public int gameSubTypeId;
        public SessionInfo sessionInfo;
    }
}
