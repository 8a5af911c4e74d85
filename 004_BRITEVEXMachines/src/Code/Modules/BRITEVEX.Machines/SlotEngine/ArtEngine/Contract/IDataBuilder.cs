namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Contract
{
    /// <summary>
    /// The data the art engine's executors write into: values saved by key for the next message,
    /// and the bonus/mini-game responses the requests bring back.
    /// </summary>
    public interface IDataBuilder
    {
        void Save(string key, object value);

        void UpdateBonusResponse(object response);

        void MinigameClickResponse(object response);
    }
}
