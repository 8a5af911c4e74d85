namespace BRITEVEX.XHunt.Api.Context
{
    // values chosen: no file of the first commit gives them
    public enum XHuntOpenTarget
    {
        Arena,
        Onboarding,
        Challenge,
        Editor
    }
}
