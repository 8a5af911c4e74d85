namespace SM.ClansChallenges.API.Public.Model
{
    /// <summary>
    /// What the clan challenges arena reports in its impression event when it is shown: from where it was opened.
    /// </summary>
    public class ImpressionEventStreamModel
    {
        public ImpressionEventStreamModel(ChallengeArenaImpressionSource source)
        {
            Source = source;
        }

        public ChallengeArenaImpressionSource Source { get; }
    }
}
