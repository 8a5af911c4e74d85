/*
 * Immutable wrapper that holds one impression source, fixed at construction.
 */
namespace SM.ClansChallenges.API.Public.Model
{
    public class ImpressionEventStreamModel
    {
        public ImpressionEventStreamModel(ChallengeArenaImpressionSource source)
        {
            Source = source;
        }

        public ChallengeArenaImpressionSource Source { get; }
    }
}
