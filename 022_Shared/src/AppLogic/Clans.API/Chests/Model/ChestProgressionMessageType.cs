namespace BRITEVEX.Clans.API.Chests.Model
{
    public enum ChestProgressionMessageType
    {
        Unknown = 0,
        PointsReceived = 1
    }

    public interface IChestProgressionMessageModel
    {
        /// <summary>
        /// Checks if the given chest progression message model is equal to the current one.
        /// </summary>
        /// <param name="message">The chest progression message to compare with the current one.</param>
        /// <returns>True if the messages are equal to each other.</returns>
        bool IsEqual(IChestProgressionMessageModel message);
        
        /// <summary>
        /// The type of the message.
        /// </summary>
        ChestProgressionMessageType MessageType { get; }
    }
}
