namespace SM.ClansChallenges.API.Public.Model
{
    // values chosen: no file of the sources gives them
    public enum ChallengeArenaImpressionSource
    {
        ClanPageInApp = 0
    }
}
