namespace BRITEVEX.Shared.Common
{
    public interface ISlotFactory
    {
        /// <summary>
        /// Checks if game id is supported by client
        /// for given application version.
        /// </summary>
        /// <param name="gameId">game id</param>
        /// <returns></returns>
        bool IsSupported(int gameId);
    }
}
