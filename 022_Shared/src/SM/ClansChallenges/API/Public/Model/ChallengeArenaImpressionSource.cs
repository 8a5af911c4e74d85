namespace SM.ClansChallenges.API.Public.Model
{
    /// <summary>
    /// From where the clan challenges arena was shown (its impression event's source): the clan page's in-app message
    /// (OpenClanChallengesArenaAction). Values chosen: no file of the first commit gives them.
    /// </summary>
    public enum ChallengeArenaImpressionSource
    {
        ClanPageInApp = 0
    }
}
