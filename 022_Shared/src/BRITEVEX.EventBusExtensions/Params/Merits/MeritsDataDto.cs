namespace BRITEVEX.EventBusExtensions.Params.Merits {
    /// <summary>
    /// What a machine's merits component publishes to the merits feature ("BRITEVEX.Merits", "InitMerits"): the machine,
    /// the id of its merits resources and whether the feature is to publish the merits' data back to it.
    /// </summary>
    public class MeritsDataDto {
        public readonly int GameId;
        public readonly int MeritsResourceId;
        public readonly bool PublishMeritsData;

        public MeritsDataDto(int gameId, int meritsResourceId, bool publishMeritsData) {
            GameId = gameId;
            MeritsResourceId = meritsResourceId;
            PublishMeritsData = publishMeritsData;
        }
    }
}
