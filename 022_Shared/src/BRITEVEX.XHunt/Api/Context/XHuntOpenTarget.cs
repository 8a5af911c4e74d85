namespace BRITEVEX.XHunt.Api.Context
{
    // values chosen: no file of the sources gives them
    public enum XHuntOpenTarget
    {
        Arena,
        Onboarding,
        Challenge,
        Editor
    }
}
