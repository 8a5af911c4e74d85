/*
 * Null-object message. The private constructor allows only the single Empty instance, its type is
 * always Unknown, and IsEqual is true only for a reference to that same instance.
 */
namespace BRITEVEX.Clans.API.Chests.Model
{
    public class EmptyChestProgressionMessageModel : IChestProgressionMessageModel
    {
        public static readonly EmptyChestProgressionMessageModel Empty = new EmptyChestProgressionMessageModel();

        private EmptyChestProgressionMessageModel()
        {
        }

        public bool IsEqual(IChestProgressionMessageModel message) => message == Empty;

        public ChestProgressionMessageType MessageType
            => ChestProgressionMessageType.Unknown;
    }
}
